// Stand-in for Unity's Android bridge (AndroidJavaClass/Object/Proxy). The only Java side here is
// the game's activity: its rewarded video "plays" and answers through SendMessage, as the real
// activity does with UnitySendMessage; its other calls are logged.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string _className;

		public AndroidJavaObject(string className, params object[] args) => _className = className;
		public virtual void Call(string methodName, params object[] args) => Debug.Log(_className + "." + methodName + "(" + string.Join(", ", args) + ")");
		public T GetStatic<T>(string fieldName)
		{
			if (_className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T).IsAssignableFrom(typeof(Activity)))
				return (T)(object)new Activity();
			Debug.LogWarning("AndroidJavaObject: no field " + _className + "." + fieldName);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class AndroidJavaProxy
	{
		public AndroidJavaProxy(string javaInterface)
		{
		}
	}

	sealed class Activity : AndroidJavaObject
	{
		internal Activity() : base("com.unity3d.player.UnityPlayerActivity") { }

		public override void Call(string methodName, params object[] args)
		{
			string arg = args.Length > 0 ? Convert.ToString(args[0]) : null;
			Debug.Log(args.Length == 0 ? methodName : methodName + " " + string.Join(", ", args));
			if (methodName == "QuitGame")
				Application.Quit();
			if (methodName != "GameVideo1")
				return;
			// The video counts as watched next frame; the activity tells AndroidObj.
			Engine.NextFrame(() =>
			{
				GameObject target = GameObject.Find("AndroidObj");
				if (target == null)
					Debug.LogWarning("GameVideo1: no active object named AndroidObj for AdSuccessCallBack");
				else
					target.SendMessage("AdSuccessCallBack", arg);
			});
		}
	}
}
