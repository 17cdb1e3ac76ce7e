/*
 * Shows short floating texts under one UIPanel and recycles their labels. FloatText owns the panel
 * and two parallel lists, where holderList[i] is the parent of labelList[i]. StartPlay reuses a
 * free label or creates a new holder and label, positions the holder, then calls SetText and Play.
 * A FloatLabel stays busy from Play until two of its tween-finish events arrive in OnFinished,
 * which hides it and marks it free. Non-message texts are also moved each frame by BloodNumEffect
 * through a registered update callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloatText
{
	public enum Type
	{
		Msg,
		Blood,
		Crit,
	}

	private int count = 0;
	private GameObject go;
	private UIPanel mPanel;
	private List<FloatLabel> labelList;
	private List<GameObject> holderList;
	public FloatText()
	{
		labelList = new List<FloatLabel>();
		holderList = new List<GameObject>();
		go = new GameObject();
		mPanel = go.AddComponent<UIPanel>();
		go.name = "FloatText";
		UITool.AddChild(go, UITool.PanelType.Center);
		NGUITools.SetActive(go, true);
	}

	public void StartPlay(string text, Vector3 pos, Type type)
	{
		// count cycles through the indices of direct starting at 1, so the first three texts take
		// directions 0, 2 and 0.
		count++;
		count %= FloatLabel.direct.Length;

		// The shared panel is reparented on every call: messages go under UITool's Center panel
		// type with depth 50, and other types go under BottomLeft.
		switch (type)
		{
			case Type.Msg:
				{
					mPanel.depth = 50;
					UITool.AddChild(go, UITool.PanelType.Center);
					break;
				}
			default:
				{
					UITool.AddChild(go, UITool.PanelType.BottomLeft);
					break;
				}
		}

		FloatLabel label = GetFreeLabel();
		GameObject holder;
		if (null == label)
		{
			holder = NGUITools.AddChild(go);
			label = new FloatLabel(holder);
			this.labelList.Add(label);
			this.holderList.Add(holder);
		}
		else
		{
			// Both lists grow together, so a label's index in labelList also locates its holder.
			holder = this.holderList[this.labelList.IndexOf(label)];
		}
		// pos is local to the panel object, while the label itself animates inside the holder.
		holder.transform.localPosition = pos;
		label.SetText(text, type, count);
		label.Play();
	}

	private FloatLabel GetFreeLabel()
	{
		for (int i = 0, iMax = this.labelList.Count; i < iMax; i++)
		{
			if (this.labelList[i].free)
			{
				return this.labelList[i];
			}
		}
		return null;
	}
}

public class FloatLabel
{
	public bool free = true;

	private FloatText.Type type;
	private GameObject go;
	private UILabel label;
	private int cnt;

	/// <summary>
	/// Hex colour strings indexed by the Type value; a type beyond the array keeps its current
	/// colour.
	/// </summary>
	public static string[] clor = new string[]{
		"ff0000",	//伤
		"ff0000",	//加
		"ffff00",	//暴
	};

	/// <summary>
	/// Direction codes read by BloodNumEffect: 0 rises straight up, 1 drifts left and 2 drifts
	/// right.
	/// </summary>
	public static int[] direct = {
			1,0,2,0,1,2,0,1,2
		};

	private int direction;
	private float time;


	private TweenPosition pTween;
	private TweenAlpha aTween;
	private TweenScale sTween;

	public FloatLabel(GameObject parent)
	{
		label = NGUITools.AddWidget<UILabel>(parent);
		label.pivot = UIWidget.Pivot.Center;
		label.bitmapFont = UITool.font;
		label.fontSize = 35;
		label.overflowMethod = UILabel.Overflow.ResizeFreely;
		label.supportEncoding = true;
		label.depth = 10;

		go = label.gameObject;
		pTween = go.AddComponent<TweenPosition>();
		AnimationCurve curve = AnimationCurve.EaseInOut(0, 0, 1, 1);
		pTween.animationCurve = curve;
		// All three tweens live on the label's GameObject and share its one UIChangeEvent, so
		// whichever tween finishes calls OnFinished.
		UIChangeEvent.Add(pTween, OnFinished);

		aTween = go.AddComponent<TweenAlpha>();
		aTween.animationCurve = curve;
		UIChangeEvent.Add(aTween, OnFinished);

		sTween = go.AddComponent<TweenScale>();
		sTween.animationCurve = curve;
		UIChangeEvent.Add(sTween, OnFinished);
	}

	public void SetText(string text, FloatText.Type type, int directIndex)
	{
		label.text = text;
		this.type = type;
		int index = (int)type;
		if (index < clor.Length)
			label.color = NGUIText.ParseColor(clor[index]);
		direction = direct[directIndex];
	}

	public void Play()
	{
		// Used as the z of the position tween's endpoints.
		int index = -10;
		switch (type)
		{
			// A message rises from y -50 to 50 while fading out over 1.2 s. Scale is off, so only
			// the position and alpha tweens report finishing.
			case FloatText.Type.Msg:
				{
					pTween.ResetToBeginning();
					pTween.from = new Vector3(0, -50, index);
					pTween.to = new Vector3(0, 50, index);
					pTween.duration = 1.2f;
					pTween.delay = 0f;
					pTween.PlayForward();

					aTween.ResetToBeginning();
					aTween.from = 1f;
					aTween.to = 0f;
					aTween.duration = 1.2f;
					aTween.delay = 0f;
					aTween.PlayForward();

					sTween.enabled = false;
				}
				break;
			default:
				{
					// Damage-style texts are moved each frame by BloodNumEffect instead of the
					// position tween. Alpha and scale both shrink to 0.2 over 1 s after a 0.2 s
					// delay, which gives the two finish events that OnFinished waits for.
					time = 0f;
					GameStart.RegisterUpdateCallback(BloodNumEffect);
					pTween.enabled = false;

					aTween.ResetToBeginning();
					aTween.from = 1f;
					aTween.to = 0.2f;
					aTween.duration = 1.0f;
					aTween.delay = 0.2f;
					aTween.PlayForward();

					sTween.ResetToBeginning();
					sTween.duration = 1.0f;
					sTween.delay = 0.2f;
					sTween.from = Vector3.one;
					sTween.to = Vector3.one * 0.2f;
					sTween.PlayForward();
				}
				break;
		}
		free = false;
		NGUITools.SetActive(go, true);
	}

	void BloodNumEffect(float gameTime, float deltaTime)
	{
		float OffsetX = 100;
		float OffsetYFirstForce = 250;
		float OffsetYSecondForce = 400;
		float DelayBehaviourTime = 0.2f;
		if (go != null)
		{
			// For the first 0.2 s the label stays at the holder's origin. After that, y = 34 +
			// 250t - 400t² (34 comes from 250·0.2 - 400·0.2²), peaking near 73 at t ≈ 0.31, while
			// x moves 100 units per second left for direction 1 or right for direction 2.
			float time = this.time - DelayBehaviourTime;
			if (time < 0)
			{
				go.transform.localPosition = Vector3.zero;
			}
			else
			{
				switch (direction)
				{
					case 0:
						go.transform.localPosition = new Vector3(
							0,
							OffsetYFirstForce * DelayBehaviourTime - OffsetYSecondForce * DelayBehaviourTime * DelayBehaviourTime
							+ OffsetYFirstForce * time - OffsetYSecondForce * time * time,
							0);
						break;
					case 1:
						go.transform.localPosition = new Vector3(
							-OffsetX * time,
							OffsetYFirstForce * DelayBehaviourTime - OffsetYSecondForce * DelayBehaviourTime * DelayBehaviourTime
							+ OffsetYFirstForce * time - OffsetYSecondForce * time * time,
							0);
						break;
					case 2:
						go.transform.localPosition = new Vector3(
							OffsetX * time,
							OffsetYFirstForce * DelayBehaviourTime - OffsetYSecondForce * DelayBehaviourTime * DelayBehaviourTime
							+ OffsetYFirstForce * time - OffsetYSecondForce * time * time,
							0);
						break;
				}
			}
			this.time += deltaTime;
		}
	}

	void OnFinished(object param)
    {
        // Each finished tween counts once; the second one hides the label, frees it and, for
        // non-message types, removes the per-frame callback.
        cnt++;
        switch(type)
        {
            case FloatText.Type.Msg:
                {
                    if(cnt >= 2)
                    {
                        free = true;
                        NGUITools.SetActive(go, false);
                        cnt = 0;
                    }
                }
                break;
            default:
                {
                    if (cnt >= 2)
                    {
                        NGUITools.SetActive(go, false);
                        GameStart.UnRegisterUpdateCallback(BloodNumEffect);
                        cnt = 0;
                        free = true;
                    }
                }
                break;
        }
    }
}
