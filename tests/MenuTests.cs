using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void BootReachesTheMenuWithTheActivitysAnswers()
	{
		string log = Play.Output(() => Play.Boot());
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Contains("[activity] get_Show_Video_Button()", log);
		Assert.Equal(1, GlobalValue.VideoAppear);
		Assert.Equal("STAGE 1", Play.Text("t_stage"));
		Assert.Equal("0", Play.Text("t_gold"));
		Assert.True(GameObject.Find("freeGold1").activeSelf);
	}

	[Fact]
	public void NicknameIsKeptButAnAllBlankOneIsRefused()
	{
		Play.Boot();
		Game.Type("小明");
		Game.Type("    ");
		Assert.Equal("小明", PlayerPrefs.GetString("Nickname"));
		Assert.Equal("小明", Play.Get<InputField>("InputField").text);
		Game.Tap("b_Play");
		Assert.False(Game.Type("小红"));
	}

	[Fact]
	public void RandomNicknameComesFromTheList()
	{
		Play.Boot();
		Game.Tap("b_name");
		Assert.Contains(PlayerPrefs.GetString("Nickname"), Menu.names);
		Assert.Equal(PlayerPrefs.GetString("Nickname"), Play.Get<InputField>("InputField").text);
	}

	[Fact]
	public void StagesPastTheLevelAreLocked()
	{
		Play.Boot();
		Game.Tap("b_right");
		Assert.Equal("LOCKED", Play.Text("t_stage"));
		Game.Tap("b_left");
		Game.Tap("b_left");
		Assert.Equal("LOCKED", Play.Text("t_stage"));
		Play.Boot(() => PlayerPrefs.SetInt("Level", 10));
		Game.Tap("b_right");
		Assert.Equal("STAGE 2", Play.Text("t_stage"));
		Assert.Equal("沙漠", Play.Text("t_description"));
	}

	[Fact]
	public void SkinAndHatScreensComeIntoViewAndGoBack()
	{
		Play.Boot();
		Game.Tap("b_skins");
		Assert.Equal(0f, GameObject.Find("skinScreen").transform.localPosition.x);
		Assert.Equal(9999f, GameObject.Find("mainScreen").transform.localPosition.x);
		Assert.False(Game.Tap("b_hats"));
		Game.Tap("b_back");
		Game.Tap("b_hats");
		Assert.Equal(0f, GameObject.Find("hatScreen").transform.localPosition.x);
		Assert.Equal(9999f, GameObject.Find("skinScreen").transform.localPosition.x);
		Game.Tap("b_back");
		Assert.Equal(0f, GameObject.Find("mainScreen").transform.localPosition.x);
		Assert.Equal(9999f, GameObject.Find("hatScreen").transform.localPosition.x);
	}

	static int Unlocked(string key)
	{
		int count = 0;
		for (int i = 1; i < 4; i++) count += PlayerPrefs.GetInt(key + i);
		return count;
	}

	[Fact]
	public void SkinsAndHatsAreUnlockedForGold()
	{
		Play.Boot(() => PlayerPrefs.SetInt("Gold", 1800));
		Game.Tap("b_skins");
		Game.Tap("skinScreen/b_unlock");
		Game.Tap("b_back");
		Game.Tap("b_hats");
		Game.Tap("hatScreen/b_unlock");
		Assert.Equal(1, Unlocked("Skin"));
		Assert.Equal(1, Unlocked("Hat"));
		Assert.Equal("0", Play.Text("t_gold"));
		for (int i = 1; i < 4; i++)
			Assert.Equal(PlayerPrefs.GetInt("Skin" + i) == 1, Play.Get<Button>("skinScreen/" + i).enabled);
	}

	[Fact]
	public void WithEverySkinAndHatUnlockedNoGoldIsTaken()
	{
		Play.Boot(() => { PlayerPrefs.SetInt("Gold", 1800); for (int i = 1; i < 4; i++) { PlayerPrefs.SetInt("Skin" + i, 1); PlayerPrefs.SetInt("Hat" + i, 1); } });
		Game.Tap("b_skins");
		Game.Tap("skinScreen/b_unlock");
		Game.Tap("b_back");
		Game.Tap("b_hats");
		Game.Tap("hatScreen/b_unlock");
		Assert.Equal(1800, PlayerPrefs.GetInt("Gold"));
		Assert.Equal("1800", Play.Text("t_gold"));
	}

	[Fact]
	public void ShortGoldWithoutVideosOnlyTellsSo()
	{
		Play.Boot(() => PlayerPrefs.SetInt("Gold", 599), "0");
		Game.Tap("b_skins");
		string log = Play.Output(() => Game.Tap("skinScreen/b_unlock"));
		Game.Wait(0.1f);
		Assert.Contains("[activity] showToast(金币不足)", log);
		Assert.Equal(0, Unlocked("Skin"));
		Assert.Equal(599, PlayerPrefs.GetInt("Gold"));
	}

	[Fact]
	public void OnlyAnUnlockedSkinCanBeChosen()
	{
		Play.Boot(() => PlayerPrefs.SetInt("Skin2", 1));
		Game.Tap("b_skins");
		Assert.False(Game.Tap("skinScreen/3"));
		Assert.True(Game.Tap("skinScreen/2"));
		Assert.Equal(2, PlayerPrefs.GetInt("CurSkin"));
		Transform shown = null;
		foreach (Transform preview in GameObject.Find("SkinPlace").transform) shown = preview;
		Assert.Equal("hero2", shown.GetComponent<Controll>().Icon.name);
		Assert.NotNull(shown.Find("hand/hat0(Clone)"));
	}

	[Fact]
	public void FirstPlayOpensTheTutorialALaterOneAStage()
	{
		Play.Boot();
		Game.Tap("b_Play");
		Assert.Equal("tutorial", SceneManager.GetActiveScene().name);
		Play.Boot(() => PlayerPrefs.SetInt("StartGameCount", 1));
		Game.Tap("b_Play");
		Assert.Equal(Vector3.zero.y, GameObject.Find("rewardWindow2").transform.localPosition.y);
		Game.Tap("b_noThanks");
		Assert.Equal("1", SceneManager.GetActiveScene().name);
		Assert.Equal(2, PlayerPrefs.GetInt("StartGameCount"));
	}

	[Fact]
	public void InfoButtonOpensTheInformationPanelAndItsButtonClosesIt()
	{
		Play.Boot();
		GameObject information = GameObject.Find("Canvas").transform.Find("Information").gameObject;
		Assert.True(Game.Tap("b_info"));
		Assert.True(information.activeSelf);
		Assert.True(Game.Tap("b_closeInfo"));
		Assert.False(information.activeSelf);
	}
}
