/*
 * An on-screen IMGUI debug overlay. LateUpdate samples FPS, frame time and heap memory once per
 * second, and OnGUI draws them along with a row of buttons that toggle the panel, clear the
 * output, send GM commands, clear PlayerPrefs, skip the opening battle and log out. AddLog numbers
 * each message, wraps it to a width derived from the screen, and appends the pieces to linesText.
 * OnGUI shows linesText directly when it holds fewer than ten lines, and through a scrolling
 * slider ten at a time otherwise. Awake creates both lists, so AddLog only works after Awake has
 * run.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

public class GUIDebug : MonoBehaviour {
	
	private UILabel lable;
	
	
	
	public bool isOpen = true;
	
	private List<string> linesText;
	
	private string input = string.Empty;
	
	private List<string> debugInfos;
	
	private float updateInterval = 1.0f;
	
	private int enterIndex = 1;
	
	const int displayMAX = 10;
	
	//纵向滑动条
	private float verticalValue = 0.0f;
	
	private int btnHeight = 40;
	
	private int btnTop = 10;
	
	private float lastInterval;
	
	private float timeNow;
	
	private float fps;
	
	private float ms;
	
	private float usedMemory;
	
	private int frames;
	
	private int index;
	
	/// <summary>
	/// Returns the existing component on the GameObject and adds one only if it is absent, so
	/// repeated calls never stack duplicates.
	/// </summary>
	public static GUIDebug Get(GameObject go)
	{
		GUIDebug instance = go.GetComponent<GUIDebug>();
		if (instance == null)
		{
			instance = go.AddComponent<GUIDebug>();
		}
		return instance;
	}
	
	/// <summary>
	/// debugInfos is capped at 500 entries by dropping the oldest, but linesText only shrinks when
	/// the Debug Clear button is pressed.
	/// </summary>
	public void AddLog(string str)
	{
		string lineText = enterIndex + ":" + str;
		
		enterIndex++;
		
		
		debugInfos.Add(lineText);
		
		//换行 显示
		string[] temp =  WrapText(lineText, Screen.width/displayMAX).Split('\n');
		
		linesText.AddRange(temp);
		
		if(debugInfos.Count > 500)
		{
			debugInfos.RemoveAt(0);
		}
		
		// Scrolls to the newest ten lines. The value is negative while fewer than ten lines exist,
		// but OnGUI ignores it in that case.
		verticalValue = linesText.Count - displayMAX;
	}
	
	void Awake()
	{
		debugInfos = new List<string>();
		
		linesText = new List<string>();
	}
	
	
	void LateUpdate()
	{

		++frames;
		timeNow = Time.realtimeSinceStartup;
		// With updateInterval of 1 s, 58 frames in 1.02 s give fps ≈ 56.9 and ms ≈ 17.6. Mathf.Max
		// keeps the division finite when fps is zero.
		if (timeNow > lastInterval + updateInterval)
		{
			fps = frames / (timeNow - lastInterval);
			ms = 1000.0f / Mathf.Max (fps, 0.00001f);
			frames = 0;
			lastInterval = timeNow;
			// Converts bytes to megabytes.
			usedMemory = Profiler.usedHeapSize / 1048576f;
		}
	}
	
	void OnGUI()
	{
		// The stats label is drawn even while the panel is closed.
		GUI.Label(new Rect(10f, Screen.height - 20f, 350f, 200f), string.Format("{0:00.00}FPS ({1:00.00}ms)   Memory:{2:00.00}M", fps, ms, usedMemory));
		if(!isOpen)
		{

			if(GUI.Button (new Rect(10, btnTop, 80, btnHeight), "Debug ON"))
			{
				isOpen = true;
			}
			
			return;
		}
		
		if(GUI.Button (new Rect(10, btnTop, 80, btnHeight), "Debug OFF"))
		{
			isOpen = false;
		}
		
		if(GUI.Button (new Rect(100, btnTop, 85, btnHeight), "Debug Clear"))
		{
			// Only the displayed lines are cleared; debugInfos keeps its entries.
			linesText.Clear();
			
			enterIndex = 1;
		}
		
		input = GUI.TextField (new Rect(210, btnTop + 5, 150, 30), input);
		
		if(GUI.Button (new Rect(370, btnTop, 85, btnHeight), "Send GM"))
		{
			if(!string.IsNullOrEmpty(input))
			{
				// The lowercased input is split on ':'. A first token of "boss" requests an enemy,
				// and anything else is sent unchanged, in its original casing, as a reward
				// request.
				string[] str = (input.ToLower()).Split(":".ToCharArray());
				
				if(str.Length > 0)
				{
					switch(str[0])
					{
					case "boss":
						Cmds1.DebugGetEnemy(null, null);
						break;
					default:
						Cmds1.DebugGetReward(input, (list)=>{
							UIDataManager.Instance.AddRewardData (list, false, true);
						}, null);
						break;
					}
				}
			}
		}
		
		if(GUI.Button (new Rect(470, btnTop, 85, btnHeight), "Clear Cache"))
		{
			PlayerPrefs.DeleteAll();
		}
		
		if(GUI.Button (new Rect(570, btnTop, 85, btnHeight), "跳过开场战斗"))
		{
			UITool.ShowLoading(true);
			Cmds1.GetFirstGetNewCardList((list)=>{
				UITool.ShowLoading(false);
				Facade.Instance.SendNotification ("SHOWSELECT", list);
			}, null);
		}
		
		if (GUI.Button(new Rect(670, btnTop, 85, btnHeight), "LoginOut")) {
			GameStart.Instance.kkkLogoutCallback (null);
		}
		
		GUI.Label(new Rect(10, btnHeight + btnTop, Screen.width, 20), "Debug Output:");
		
		int count = linesText.Count;
		
		if(count < displayMAX)
		{
			for(int i = 0; i < count; i++)
			{
				index = i;
				
				if(index < count)
				{
					GUI.Label(new Rect(10, btnHeight + btnTop +20 + 20 * (i), Screen.width, 20), linesText[index]);	
				}
			}
		}else
		{
			// Slider range is 0 to count−10, and the first shown line is the slider value
			// truncated to an int.
			verticalValue = GUI.VerticalSlider(new Rect(0, btnHeight + btnTop +20, 30, 200), verticalValue, 0.0f, count - displayMAX);
			
			for(int i = 0; i < displayMAX; i++)
			{
				index = (int)verticalValue + i;
				
				if(index < count)
				{
					GUI.Label(new Rect(10, btnHeight + btnTop +20 + 20 * (i), Screen.width, 20), linesText[index]);	
				}else
				{
					break;
				}
			}
		}
	}	
	
	/// <summary>
	/// Inserts '\n' every lineLength characters, and p skips the inserted newline. With a length of
	/// 25 and a lineLength of 10, inserts go at 10 and 21, giving pieces of 10, 10 and 5.
	/// </summary>
	private string WrapText(string text, int lineLength)
	{
		int n = text.Length;
		
		int p = lineLength;
		
		string temp = text;
		
		while (p < n)
		{
			temp = temp.Insert(p, "\n");
			
			p = p + lineLength + 1; 
		}
		
		return temp;
	}
}
