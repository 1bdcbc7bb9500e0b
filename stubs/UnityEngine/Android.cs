// Stand-in for Unity's Android bridge (AndroidJavaClass/Object/Proxy). The only Java side here is
// the game's activity: its rewarded video "plays" and answers through SendMessage as the real
// activity does with UnitySendMessage; the other calls are logged.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { ClassName = className; }
		internal string ClassName { get; }

		public virtual void Call(string methodName, params object[] args) { Debug.Log(ClassName + "." + methodName + "(" + string.Join(", ", args) + ")"); }
		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return default(T);
		}
		public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
		public T Get<T>(string fieldName) { return GetStatic<T>(fieldName); }
		public T GetStatic<T>(string fieldName)
		{
			if (ClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T).IsAssignableFrom(typeof(ActivityStandIn)))
			{
				return (T)(object)ActivityStandIn.Instance;
			}
			Debug.LogWarning("AndroidJavaObject: no field " + ClassName + "." + fieldName);
			return default(T);
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class AndroidJavaProxy
	{
		public readonly AndroidJavaClass javaInterface;
		public AndroidJavaProxy(string javaInterface) : this(javaInterface == null ? null : new AndroidJavaClass(javaInterface)) { }
		public AndroidJavaProxy(AndroidJavaClass javaInterface) { this.javaInterface = javaInterface; }
	}

	/// <summary>The game's Android activity.</summary>
	sealed class ActivityStandIn : AndroidJavaObject
	{
		internal static readonly ActivityStandIn Instance = new ActivityStandIn();
		ActivityStandIn() : base("com.unity3d.player.UnityPlayerActivity") { }

		public override void Call(string methodName, params object[] args)
		{
			string arg = args != null && args.Length > 0 ? Convert.ToString(args[0]) : null;
			switch (methodName)
			{
				case "GameVideo1":
					// The rewarded video: reported watched on the next frame, to the object named AndroidObj.
					Debug.Log("GameVideo1 " + arg + ": rewarded video shown");
					Engine.NextFrame(() =>
					{
						GameObject target = GameObject.Find("AndroidObj");
						if (target == null)
						{
							Debug.LogWarning("GameVideo1: no active object named AndroidObj for AdSuccessCallBack");
							return;
						}
						target.SendMessage("AdSuccessCallBack", arg);
					});
					break;
				case "QuitGame":
					Debug.Log("QuitGame");
					Application.Quit();
					break;
				default:
					Debug.Log(args == null || args.Length == 0 ? methodName : methodName + " " + string.Join(", ", args));
					break;
			}
		}
	}
}
