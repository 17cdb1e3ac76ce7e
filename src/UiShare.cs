/*
 * MonoBehaviour that shares a screenshot. Awake publishes the instance in the static Init, and
 * Start sets the screenshot file path under persistentDataPath, so Share must come after Start.
 * For SinaWeibo, a coroutine captures the whole screen at the end of a frame, halves it, writes a
 * PNG, waits 0.2 s, then hands the path to SDKTool.sinaweiboShare. Every other share type only
 * logs a message.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;


public class UiShare : MonoBehaviour 
{

	public enum ShareType 
	{
		SinaWeibo = 0,		//新浪微博
		TencentWeibo = 1,	//腾讯微博
		QZone = 2,				//QQ空间
		Wechat = 3,				//微信好友
		WechatMoments = 4,//微信朋友圈
		Renren = 5,				//人人网
		KaiXin = 6,				//开心网
		Douban = 7				//豆瓣
	};
	
	/// <summary>
	/// Set in Awake, so if several instances exist the last one to wake wins.
	/// </summary>
	public static UiShare Init;
	
	private string screenShotPath;
	
	void Awake()
	{
		Init = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		screenShotPath = Application.persistentDataPath + "/screenshot.png";
	}
	
	IEnumerator DoScreenShot(Vector2 startPos, Vector2 endPos)
	{
		yield return StartCoroutine( DoScreenShot(startPos, endPos, screenShotPath));
	}
	
	/// <summary>
	/// x is the smaller of the two x values, and y flips top-down input into Unity's bottom-up
	/// screen space. A full 1280×720 capture from (0,0) to (1280,720) gives the rect (0, 0, 1278,
	/// 718).
	/// </summary>
	IEnumerator DoScreenShot(Vector2 startPos, Vector2 endPos, string path)
	{
		Debug.Log(new Rect(startPos.x < endPos.x ? startPos.x : endPos.x, 
		                   startPos.y < endPos.y ? Screen.height - endPos.y : Screen.height - startPos.y, 
		                   Mathf.Abs(endPos.x - startPos.x - 2), Mathf.Abs(endPos.y - startPos.y - 2)));
		//等待渲染线程结束
		yield return new WaitForEndOfFrame();
		
		//初始化Texture2D大小和图片大小一致
		Texture2D tex = new Texture2D((int) Mathf.Abs(endPos.x - startPos.x - 2), (int)Mathf.Abs(endPos.y - startPos.y - 2), TextureFormat.RGB24, false);
		//读取屏幕像素信息并存储为纹理数据
		tex.ReadPixels(new Rect(startPos.x < endPos.x ? startPos.x : endPos.x, 
		                        startPos.y < endPos.y ? Screen.height - endPos.y : Screen.height - startPos.y, 
		                        Mathf.Abs(endPos.x - startPos.x - 2), Mathf.Abs(endPos.y - startPos.y - 2)),0,0);
		tex.Apply();
		// Called with half the width and height, 639 by 359 in the example above.
		TextureScale.Bilinear (tex, tex.width/2, tex.height/2);
		
		Destroy(tex);
		
		SaveScreenShot(tex);
	}
	
	private void SaveScreenShot(Texture2D tex)
	{
		// FileMode.Create overwrites the previous screenshot on each share. The forced collection
		// and asset unload afterwards release the texture memory.
		byte[] bytes = tex.EncodeToPNG();
		FileStream file = new FileStream(screenShotPath, FileMode.Create);
		file.Write(bytes, 0, bytes.Length);
		file.Flush();
		file.Close();
		//彻底回收截屏
		System.GC.Collect();Resources.UnloadUnusedAssets();
	}
	
	private void ShareXinaWeibo()
	{
		StartCoroutine (showXinaWeibo());
	}
	
	IEnumerator showXinaWeibo()
	{
		yield return StartCoroutine( DoScreenShot(new Vector2(0,0), new Vector2(Screen.width, Screen.height)));
		// The SDK receives the path 0.2 s after the file is written.
		yield return new WaitForSeconds(0.2f);
		SDKTool.sinaweiboShare(screenShotPath);
	}
	
	public void Share(ShareType type)
	{
		// Returns without sharing in the Windows editor. Only SinaWeibo starts a share; every
		// other type just logs.
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			return;
		}
		switch(type)
		{
		case ShareType.SinaWeibo:
			ShareXinaWeibo();
			break;
		case ShareType.TencentWeibo:
			Debug.Log(" -------------------- 腾讯微博未开启 ------------------- dev");
			break;
		case ShareType.Wechat:
			Debug.Log(" -------------------- 微信未开启 ------------------- dev");
			break;
		case ShareType.WechatMoments:
			Debug.Log(" -------------------- 微信朋友圈未开启 ------------------- dev");
			break;
		case ShareType.QZone:
			Debug.Log(" -------------------- QQ空间未开启 ------------------- dev");
			break;
		case ShareType.Renren:
			Debug.Log(" -------------------- 人人网未开启 ------------------- dev");
			break;
		case ShareType.KaiXin:
			Debug.Log(" -------------------- 开心网未开启 ------------------- dev");
			break;
		case ShareType.Douban:
			Debug.Log(" -------------------- 豆瓣未开启 ------------------- dev");
			break;
		}
	}
}
