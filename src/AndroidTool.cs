/*
 * Bridges the game to the current Android Unity activity, forwarding ad, customer-service,
 * more-games, hide and quit requests as Java method calls on it, through one singleton GameObject
 * that is created on first access. A rewarded video request stores one callback for its enum value
 * and sends that value to the Java side as a string. AdSuccessCallBack takes such a string back
 * and runs the matching callback. A call counter shows an interstitial on every third CountAddOne
 * call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//NO.1 定义一个委托
public class AndroidTool : MonoBehaviour {
	//NO.2 委托写到一个单例里面（不使用单例也可以，不过方便调用）
	private static AndroidTool _single;

	public delegate void AdCallBack();

	private static string objName = "AndroidObj";//这个obj会自动添加到hierarchy上
	private static string gameVideo1 = "GameVideo1";
	private static string gameVideo2 = "ChaPing";

	//NO.3 安卓公用类
	private AndroidJavaClass jc;
	private AndroidJavaObject jo;

	//NO.4 委托词典
	Dictionary<int, Delegate> actions;

	void Awake()
	{
		//NO.5 初始化词典
		actions = new Dictionary<int, Delegate>();
		// Every enum value gets a slot holding null up front, so indexing by any enum value later
		// never hits a missing key.
		foreach (int type in Enum.GetValues(typeof(AndroidToolEnum)))
		{   //NO.6登记事件
			actions.Add(type, null);
		}

		// jo must be set before any ad or menu call, because each of them calls jo.Call directly.
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}
	//NO.5 监听广告成功播放事件
	public void CallAdEvent(AndroidToolEnum type, AdCallBack callBack)
	{
		// Replaces, rather than adds to, whatever callback was stored for this type.
		actions[(int)type] = callBack;
		Ad1Func(type);
	}

	/// <summary>
	/// 视频广告
	/// </summary>
	private void Ad1Func(AndroidToolEnum i = AndroidToolEnum.None)
	{
		int j = (int)i;
		Debug.Log(string.Format("视频广告{0}", i));
		jo.Call(gameVideo1, j.ToString());
	}

	/// <summary>
	/// 插屏
	/// </summary>
	public void Ad2Func()
	{
		Debug.Log(string.Format("插屏广告"));
		jo.Call(gameVideo2);
	}

	//客服中心
	public void KeFu()
	{
		Debug.Log("Kefu");
		jo.Call("KeFu");
	}
	//更多游戏
	public void MoreGame()
	{
		Debug.Log("MoreGame");
		jo.Call("MoreGame");
	}

	public void Hide()
	{
		Debug.Log("Hide");
		jo.Call("Hide");
	}

	//退出游戏
	public void QuitGame()
	{
		Debug.Log("QuitGame");
		jo.Call("QuitGame");
	}


	//供主游戏ad2次数计算调用
	public int num = 0;
	public void CountAddOne()
	{
		num++;
		// Calls 1 and 2 only increment; call 3 shows the interstitial and resets the count to 0.
		if(num == 3)
		{
			Ad2Func();
			num = 0;
		}
	}

	//NO.6 成功播放 回调方法
	void AdSuccessCallBack(string iStr = "0")
	{
		// Parses the number Ad1Func sent, e.g. "2" reads slot 2; a slot with no callback throws.
		int i = int.Parse(iStr);
		if (actions[i] == null)
		{
			throw new Exception(string.Format("此委托没有数据{0}", (AndroidToolEnum)i));
		}
		((AdCallBack)actions[i])();
	}


	//NO.8 委托移除
	public void RemoveEvent(AndroidToolEnum type, AdCallBack callBack)
	{
		// Delegate subtraction: removing the only callback leaves null, so a later success
		// callback for this type throws.
		actions[(int)type] = (AdCallBack)actions[(int)type] - callBack;
	}


	public static AndroidTool single
	{
		get
		{
			if (_single == null)
			{
				//创建自己
				GameObject gobj = new GameObject(objName);
				_single = gobj.AddComponent<AndroidTool>();
				DontDestroyOnLoad(gobj);
            }
			return _single;
		}
	}
}
