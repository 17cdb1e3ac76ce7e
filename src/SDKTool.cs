/*
 * Static bridge that calls static Java methods on one Android GameSdk class to show a login view,
 * start a payment, or share a file path to Sina Weibo. Each method returns immediately on any
 * platform other than Android and disposes the AndroidJavaClass after its single call.
 */
using UnityEngine;

/// <summary>
/// SDK/平台相关内容
/// </summary>
public class SDKTool {
	
	/// <summary>
	/// 显示3k登录界面.
	/// </summary>
	public static void Show3kLoginView()
	{
		if (Application.platform != RuntimePlatform.Android)
			return;
		
		using (AndroidJavaClass jc = new AndroidJavaClass("com.belreria.Treasure.GameSdk"))
		{	
			jc.CallStatic("kkkShowLoginView");
		}	
	}

	/// <summary>
	/// Arguments are forwarded to kkkPay in the order given.
	/// </summary>
	public static void Pay3k(string serverId, string areaId, string roleId, int amount)
	{
		if (Application.platform != RuntimePlatform.Android)
			return;

		using (AndroidJavaClass jc = new AndroidJavaClass("com.belreria.Treasure.GameSdk"))
		{	
			// 支付
			jc.CallStatic("kkkPay", serverId, areaId, roleId, amount);
		}	
	}
	
	/// <summary>
	/// UiShare passes its saved screenshot path here.
	/// </summary>
	public static void sinaweiboShare(string path)
	{
		if (Application.platform != RuntimePlatform.Android)
			return;

		using (AndroidJavaClass jc = new AndroidJavaClass("com.belreria.Treasure.GameSdk"))
		{	
			// 分享微博
			jc.CallStatic("sinaweiboShare", path);
		}
	}
}
