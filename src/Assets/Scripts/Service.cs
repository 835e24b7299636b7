/*
 * Bridges the game to the Android activity. Each Call method fetches UnityPlayer's currentActivity
 * and invokes a named Java method on it, and the Get methods take string replies (bool or int
 * text) and act on them. Static order numbers record which request is pending: order_num for
 * purchases, order_num1 for videos and order_num2 for the Cm dialog. The matching callback uses
 * that number to pick a reward and then resets it to 99. Rewards go either into the "Gold"
 * PlayerPrefs key or into flags in GlobalValue.TheRecordNumber, which is saved back through
 * PlayerPrefsExtend.
 */
using UnityEngine;

public class Service : MonoBehaviour
{
	public static Service instance;

	/// <summary>
	/// When true, Awake skips its two startup queries, since no Android activity exists in the
	/// editor.
	/// </summary>
	public static bool UnityEditor = false;

	/// <summary>
	/// Pending purchase kind, where 99 means none; set by the CallPay methods or GetBudanCallback
	/// and read by GetPayCallback.
	/// </summary>
	private static int order_num = 99;

	/// <summary>
	/// Pending video kind; values 1 to 7 select the reward message in GetVideoCallback, and 99
	/// means none.
	/// </summary>
	public static int order_num1 = 99;

	/// <summary>
	/// Pending Cm dialog kind: 1 grants 5000 gold, 2 sets record flag 6, and 99 means none.
	/// </summary>
	public static int order_num2 = 99;

	/// <summary>
	/// Holds the value last passed to show_Phone_Vibrator.
	/// </summary>
	public static int order_num3 = 99;

	/// <summary>
	/// Holds the new gold total before it is written to PlayerPrefs.
	/// </summary>
	private int _Coin;

	/// <summary>
	/// Loads the record array first, because GetPayCallback and GetCmCallback write its entries 0
	/// and 6, and restores timeScale to 1 so the game runs at normal speed.
	/// </summary>
	private void Awake()
	{
		GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);
		Time.timeScale = 1f;
		if (!UnityEditor)
		{
			CallVideoAppeared();
			CallCommentAppeared();
		}
	}

	public void CallShowPhoneShake(int a)
	{
		AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		order_num3 = a;
		activity.Call("show_Phone_Vibrator", order_num3);
	}

	/// <summary>
	/// Unlike the other CallPay methods, this passes index as both Java arguments. order_num 1
	/// makes GetPayCallback grant 500 gold and hide the Buy1 button.
	/// </summary>
	public void CallPay1(int index)
	{
		AndroidJavaObject @static = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		order_num = 1;
		@static.Call("SDKPay", index, index);
	}

	public void CallPay2(int index)
	{
		AndroidJavaObject @static = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		order_num = 2;
		// The second argument is the same order number that GetPayCallback later checks.
		@static.Call("SDKPay", index, order_num);
	}

	public void CallPay3(int index)
	{
		AndroidJavaObject @static = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		order_num = 3;
		@static.Call("SDKPay", index, order_num);
	}

	public void CallPay4(int index)
	{
		AndroidJavaObject @static = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		order_num = 4;
		@static.Call("SDKPay", index, order_num);
	}

	public void CallPay5(int index)
	{
		AndroidJavaObject @static = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		order_num = 5;
		@static.Call("SDKPay", index, order_num);
	}

	/// <summary>
	/// order_num 9 has no branch in GetPayCallback, so a true reply only resets the order to 99.
	/// </summary>
	public void CallPay9(int index)
	{
		AndroidJavaObject @static = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		order_num = 9;
		@static.Call("SDKPay", index, order_num);
	}

	/// <summary>
	/// bool.Parse accepts only "true" or "false" (ignoring case), and other text throws. On true,
	/// it adds the pending order's amount to stored gold: order 1 adds 500, 2 adds 1000, 3 adds
	/// 5000, 4 adds 10000 and 5 adds 20000. For example, 300 gold with order 3 becomes 5300. On
	/// false, nothing changes and order_num stays set.
	/// </summary>
	public void GetPayCallback(string str)
	{
		if (bool.Parse(str))
		{
			if (order_num == 1)
			{
				_Coin = PlayerPrefs.GetInt("Gold", 0) + 500;
				PlayerPrefs.SetInt("Gold", _Coin);
				// Record entry 0 flags this purchase, and the array is saved immediately so the
				// flag persists.
				GlobalValue.TheRecordNumber[0] = 1;
				PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
				// Hides the Buy1 button, found by its full path under Canvas.
				GameObject.Find("Canvas").transform.Find("MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1").gameObject.SetActive(value: false);
			}
			else if (order_num == 2)
			{
				_Coin = PlayerPrefs.GetInt("Gold", 0) + 1000;
				PlayerPrefs.SetInt("Gold", _Coin);
			}
			else if (order_num == 3)
			{
				_Coin = PlayerPrefs.GetInt("Gold", 0) + 5000;
				PlayerPrefs.SetInt("Gold", _Coin);
			}
			else if (order_num == 4)
			{
				_Coin = PlayerPrefs.GetInt("Gold", 0) + 10000;
				PlayerPrefs.SetInt("Gold", _Coin);
			}
			else if (order_num == 5)
			{
				_Coin = PlayerPrefs.GetInt("Gold", 0) + 20000;
				PlayerPrefs.SetInt("Gold", _Coin);
			}
			// Resetting to 99 means a repeated true reply matches no branch and grants nothing.
			order_num = 99;
		}
	}

	public void CallInMenu()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("in_Maps_Screen");
	}

	public void CallInGame()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("in_Game_Screen");
	}

	/// <summary>
	/// num selects the reward message that GetVideoCallback sends; see the mapping there.
	/// </summary>
	public void CallVideo(int num)
	{
		AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		order_num1 = num;
		activity.Call("show_Inter_Video_Ad", order_num1);
	}

	/// <summary>
	/// Ignores all order numbers: on true it requests the 500coins reward from ADS, provided ADS
	/// exists.
	/// </summary>
	public void GetOpenCallback(string str)
	{
		if (bool.Parse(str) && GameObject.Find("ADS"))
		{
			GameObject.Find("ADS").SendMessage("ShowRewarded", "500coins");
		}
	}

	/// <summary>
	/// On true, maps order_num1 to a ShowRewarded message sent to the ADS object: 1 is 200coins, 2
	/// is weapon_start, 3 is speed_up, 4 is claim_x3, 5 is revival_video, 6 is skin_video and 7 is
	/// hat_video. Each branch first checks that ADS exists in the scene.
	/// </summary>
	public void GetVideoCallback(string str)
	{
		if (bool.Parse(str))
		{
			if (order_num1 == 1)
			{
				if (GameObject.Find("ADS"))
				{
					GameObject.Find("ADS").SendMessage("ShowRewarded", "200coins");
				}
			}
			else if (order_num1 == 2)
			{
				if (GameObject.Find("ADS"))
				{
					GameObject.Find("ADS").SendMessage("ShowRewarded", "weapon_start");
				}
			}
			else if (order_num1 == 3)
			{
				if (GameObject.Find("ADS"))
				{
					GameObject.Find("ADS").SendMessage("ShowRewarded", "speed_up");
				}
			}
			else if (order_num1 == 4)
			{
				if (GameObject.Find("ADS"))
				{
					GameObject.Find("ADS").SendMessage("ShowRewarded", "claim_x3");
				}
			}
			else if (order_num1 == 5)
			{
				if (GameObject.Find("ADS"))
				{
					GameObject.Find("ADS").SendMessage("ShowRewarded", "revival_video");
				}
			}
			else if (order_num1 == 6)
			{
				if (GameObject.Find("ADS"))
				{
					GameObject.Find("ADS").SendMessage("ShowRewarded", "skin_video");
				}
			}
			else if (order_num1 == 7 && GameObject.Find("ADS"))
			{
				GameObject.Find("ADS").SendMessage("ShowRewarded", "hat_video");
			}
			// The reset happens even if ADS was missing, so that reward is not sent later.
			order_num1 = 99;
		}
	}

	/// <summary>
	/// On true, order 1 adds 5000 gold and order 2 sets record flag 6 and saves the array. The
	/// method then calls CallCommentAppeared to query the Cm button state again.
	/// </summary>
	public void GetCmCallback(string str)
	{
		if (bool.Parse(str))
		{
			if (order_num2 == 1)
			{
				_Coin = PlayerPrefs.GetInt("Gold", 0) + 5000;
				PlayerPrefs.SetInt("Gold", _Coin);
			}
			else if (order_num2 == 2)
			{
				GlobalValue.TheRecordNumber[6] = 1;
				PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
			}
			order_num2 = 99;
			CallCommentAppeared();
		}
	}

	public void CallComment(int num)
	{
		AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		order_num2 = num;
		activity.Call("show_Cm_Dialog", order_num2);
	}

	public void CallVideoAppeared()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("get_Show_Video_Button");
	}

	/// <summary>
	/// int.Parse throws on non-numeric text, leaving VideoAppear unchanged; the other int-reading
	/// callbacks behave the same way.
	/// </summary>
	public void GetValueOfVideoCallback(string str)
	{
		GlobalValue.VideoAppear = int.Parse(str);
	}

	public void CallCommentAppeared()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("get_Show_Cm_Button");
	}

	public void GetValueOfCommentCallback(string str)
	{
		GlobalValue.CommentAppear = int.Parse(str);
	}

	public void CallCdkey()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("show_Ex_Dialog");
	}

	/// <summary>
	/// Codes 1 to 10 add 500 times the code to stored gold; for example, 4 adds 2000. Any other
	/// number returns before saving, so gold is left untouched.
	/// </summary>
	public void GetEx_ID(string str)
	{
		int num = int.Parse(str);
		if (num == 1)
		{
			_Coin = PlayerPrefs.GetInt("Gold", 0) + 500;
		}
		else if (num == 2)
		{
			_Coin = PlayerPrefs.GetInt("Gold", 0) + 1000;
		}
		else if (num == 3)
		{
			_Coin = PlayerPrefs.GetInt("Gold", 0) + 1500;
		}
		else if (num == 4)
		{
			_Coin = PlayerPrefs.GetInt("Gold", 0) + 2000;
		}
		else if (num == 5)
		{
			_Coin = PlayerPrefs.GetInt("Gold", 0) + 2500;
		}
		else if (num == 6)
		{
			_Coin = PlayerPrefs.GetInt("Gold", 0) + 3000;
		}
		else if (num == 7)
		{
			_Coin = PlayerPrefs.GetInt("Gold", 0) + 3500;
		}
		else if (num == 8)
		{
			_Coin = PlayerPrefs.GetInt("Gold", 0) + 4000;
		}
		else if (num == 9)
		{
			_Coin = PlayerPrefs.GetInt("Gold", 0) + 4500;
		}
		else if (num == 10)
		{
			_Coin = PlayerPrefs.GetInt("Gold", 0) + 5000;
		}
		else
		{
			return;
		}
		PlayerPrefs.SetInt("Gold", _Coin);
	}

	public void CallGetNoTest_BL()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("get_NoTest_BL");
	}

	public void GetPercentCallback(string str)
	{
		GlobalValue.GetNoTest_BL = int.Parse(str);
	}

	public void CallBudan()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("check_Budan_Now");
	}

	/// <summary>
	/// A non-zero number is treated as a pending purchase order and granted through
	/// GetPayCallback's true branch; for example, 3 adds 5000 gold. Zero does nothing.
	/// </summary>
	public void GetBudanCallback(string str)
	{
		int num = int.Parse(str);
		if (num != 0)
		{
			order_num = num;
			GetPayCallback("true");
		}
	}

	public void CallShowAdsLevel()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("get_Show_Ad_Level");
	}

	public void GetShowAdsLevel(string str)
	{
		GlobalValue.GetShowAdsLevel = int.Parse(str);
	}

	public void CallShowAds()
	{
		print("ADS");
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("show_Inter_Ad");
	}

	public void CallCheckAgain()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("checkSendFlag_Again");
	}

	public void CallShowToast(string text)
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("showToast", text);
	}

	/// <summary>
	/// Forwards the exit request only from the MainMenu scene; in any other scene the call has no
	/// effect.
	/// </summary>
	public void GameExit()
	{
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainMenu")
		{
			new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("gameExit");
		}
	}

	public void OpenMoreGame()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("JD_MoreGame");
	}

	public void CallUIType()
	{
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("get_UI_Type");
	}

	public void GetUIType(string str)
	{
		GlobalValue.UITypeAppear = int.Parse(str);
	}

	public void OpenInfo()
	{
		// Transform.Find also finds inactive children, which lets a hidden Information panel be
		// located and activated.
		GameObject information = GameObject.Find("Canvas").transform.Find("Information").gameObject;
		if (information != null)
		{
			information.SetActive(true);
		}
	}
}
