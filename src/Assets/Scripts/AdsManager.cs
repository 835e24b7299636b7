/*
 * Grants the reward for a finished rewarded video by its placement name and passes interstitial
 * requests to Service. ShowRewarded finds GameManager on each call; coins go to the Gold pref,
 * start bonuses become prefs, and the rest call GameManager or Menu.
 */
using UnityEngine;

// On the object "ADS": gives the reward of each video that Service reports, and shows the interstitials.
public class AdsManager : MonoBehaviour
{
	public void ShowRewarded(string placement)
	{
		GameObject gm = GameObject.Find("GameManager");
		if (placement == "200coins" || placement == "500coins")
		{
			// The amount is read from the placement's first three characters: "500coins" adds 500
			// to Gold, and RefreshGold then updates the display.
			PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + int.Parse(placement.Substring(0, 3)));
			gm.SendMessage("RefreshGold");
		}
		if (placement == "weapon_start")
		{
			PlayerPrefs.SetInt("WeaponStart", 1);
		}
		if (placement == "speed_up")
		{
			PlayerPrefs.SetInt("SpeedStart", 1);
		}
		if (placement == "claim_x3")
		{
			gm.GetComponent<GameManager>().ReceiveClaim();
		}
		if (placement == "revival_video")
		{
			gm.GetComponent<GameManager>().goOnGame();
		}
		if (placement == "skin_video")
		{
			gm.GetComponent<Menu>().UnlockSkinsByVideo();
		}
		if (placement == "hat_video")
		{
			gm.GetComponent<Menu>().UnlockHatsByVideo();
		}
	}

	public void ShowInterstitial(string placement)
	{
		// The placement is ignored; the NoAds pref alone decides.
		if (PlayerPrefs.GetInt("NoAds") == 0)
		{
			Camera.main.GetComponent<Service>().CallShowAds();
		}
	}

	public void HideBanner()
	{
	}
}
