// Stand-in for Unity's Android bridge and for the publisher's Android activity behind it (ads, payment, toasts).
// Each Call is logged as one line; where the activity answers by UnitySendMessage, the answer is sent on the next
// frame to "Main Camera", where Service sits. Its ads play to their end; its billing always answers unpaid.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		// What get_Show_Video_Button answers: "1" shows the video buttons.
		public static string videoButton = "1";

		static readonly Dictionary<string, string[]> answers = new Dictionary<string, string[]>
		{
			{ "get_Show_Cm_Button", new[] { "GetValueOfCommentCallback", "0" } },
			{ "show_Inter_Video_Ad", new[] { "GetVideoCallback", "true" } },
			{ "SDKPay", new[] { "GetPayCallback", "false" } },
			{ "show_Cm_Dialog", new[] { "GetCmCallback", "false" } },
			{ "check_Budan_Now", new[] { "GetBudanCallback", "0" } },
			{ "get_NoTest_BL", new[] { "GetPercentCallback", "0" } },
			{ "get_Show_Ad_Level", new[] { "GetShowAdsLevel", "0" } },
			{ "get_UI_Type", new[] { "GetUIType", "0" } },
		};

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("[activity] " + methodName + "(" + string.Join(", ", args) + ")");
			string[] answer = methodName == "get_Show_Video_Button" ? new[] { "GetValueOfVideoCallback", videoButton } : null;
			if (answer == null && !answers.TryGetValue(methodName, out answer)) return;
			UnityPlayer.Later(() =>
			{
				GameObject camera = GameObject.Find("Main Camera");
				if (camera != null) camera.SendMessage(answer[0], answer[1]);
			});
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }
	}
}
