/*
 * Runs registered callbacks on two shared repeating timers, one every second and one every tenth
 * of a second, hosted by a single Unity object kept across scene loads. Instance builds that
 * object on first use, and its Awake creates both static callback lists. AddCallBack starts a
 * timer's repetition on demand, and RemoveCallBack cancels it once that timer's list empties.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class TimerMgr : MonoBehaviour {
	public enum RepeatType {
		OneSecond,
		OneTenthSecond
	}

	public delegate void OnTimeUp();
	private static TimerMgr instance;

	private static List<TimerMgr.OnTimeUp> oneSecondInvokeList;
	private static List<TimerMgr.OnTimeUp> oneTenthSecondInvokeList;

	public static TimerMgr Instance {
		get {
			// With no instance held, any object already named TimerManager is destroyed before a
			// fresh one is created to host the component.
			if (TimerMgr.instance == null) {
				if (GameObject.Find("TimerManager") != null) {
					UnityEngine.Object.Destroy(GameObject.Find("TimerManager"));
				}
				GameObject gameObject = new GameObject("TimerManager");
				UnityEngine.Object.DontDestroyOnLoad(gameObject);
				TimerMgr.instance = gameObject.AddComponent<TimerMgr>();
			}
			return TimerMgr.instance;
		}
	}

	public void AddCallBack(TimerMgr.OnTimeUp callback, TimerMgr.RepeatType type = TimerMgr.RepeatType.OneSecond) {
		switch (type) {
		case TimerMgr.RepeatType.OneSecond:
			// Adding the same callback twice has no effect, so each callback runs once per tick.
			if (!TimerMgr.oneSecondInvokeList.Contains(callback)) {
				TimerMgr.oneSecondInvokeList.Add(callback);
			}
			// The IsInvoking guard stops a second registration from starting a parallel
			// repetition, which would double the tick rate.
			if (!base.IsInvoking("OneSecondInvoke")) {
				Log.Fenmetro("Start 1s Repeating:" + Time.time);
				base.InvokeRepeating("OneSecondInvoke", 1f, 1f);
			}
			break;
		case TimerMgr.RepeatType.OneTenthSecond:
			if (!TimerMgr.oneTenthSecondInvokeList.Contains(callback)) {
				TimerMgr.oneTenthSecondInvokeList.Add(callback);
			}
			if (!base.IsInvoking("OneTenthSecondInvoke")) {
				Log.Fenmetro("Start 0.1s Repeating:" + Time.time);
				base.InvokeRepeating("OneTenthSecondInvoke", 0.1f, 0.1f);
			}
			break;
		}
	}

	public void RemoveCallBack(TimerMgr.OnTimeUp callback, TimerMgr.RepeatType type = TimerMgr.RepeatType.OneSecond) {
		switch (type) {
		case TimerMgr.RepeatType.OneSecond:
			if (TimerMgr.oneSecondInvokeList.Contains(callback)) {
				TimerMgr.oneSecondInvokeList.Remove(callback);
				// Once the list is empty the repetition stops, and a later AddCallBack restarts it
				// with a fresh one-second delay.
				if (TimerMgr.oneSecondInvokeList.Count <= 0) {
					base.CancelInvoke("OneSecondInvoke");
				}
			}
			break;
		case TimerMgr.RepeatType.OneTenthSecond:
			if (TimerMgr.oneTenthSecondInvokeList.Contains(callback)) {
				TimerMgr.oneTenthSecondInvokeList.Remove(callback);
				if (TimerMgr.oneTenthSecondInvokeList.Count <= 0) {
					base.CancelInvoke("OneTenthSecondInvoke");
				}
			}
			break;
		}
	}

	private void OneSecondInvoke() {
		for (int i = 0; i < TimerMgr.oneSecondInvokeList.Count; i++) {
			TimerMgr.OnTimeUp onTimeUp = TimerMgr.oneSecondInvokeList[i];
			onTimeUp();
			// A callback that removed itself shifts the next callback into slot i, so i is stepped
			// back to avoid skipping that callback.
			if (!TimerMgr.oneSecondInvokeList.Contains(onTimeUp)) {
				i--;
			}
		}
	}

	private void OneTenthSecondInvoke() {
		// The loop is capped at the starting count, so callbacks added during a tick first run on
		// the next tick.
		int count = TimerMgr.oneTenthSecondInvokeList.Count;
		for (int i = 0; i < count; i++) {
			if (i >= TimerMgr.oneTenthSecondInvokeList.Count) {
				break;
			}
			TimerMgr.OnTimeUp onTimeUp = TimerMgr.oneTenthSecondInvokeList[i];
			onTimeUp();
			if (!TimerMgr.oneTenthSecondInvokeList.Contains(onTimeUp)) {
				i--;
			}
		}
	}

	private void Awake() {
		TimerMgr.instance = this;
		TimerMgr.oneSecondInvokeList = new List<TimerMgr.OnTimeUp>();
		TimerMgr.oneTenthSecondInvokeList = new List<TimerMgr.OnTimeUp>();
	}
}
