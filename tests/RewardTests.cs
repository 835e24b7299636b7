using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RewardTests
{
	[Fact]
	public void AVideoInTheMenuGives200Gold()
	{
		Play.Boot();
		Game.Tap("freeGold1");
		Assert.Equal(200, PlayerPrefs.GetInt("Gold"));
		Assert.Equal("200", Play.Text("t_gold"));
	}

	[Fact]
	public void WeaponAndSpeedVideosTakeEffectInTheNextRound()
	{
		Play.Boot(() => PlayerPrefs.SetInt("StartGameCount", 1));
		Game.Tap("b_Play");
		Game.Tap("b_rewardKiller");
		Game.Tap("b_rewardSpeed");
		Game.Wait(0.02f);
		Game.Tap("b_noThanks");
		Game.Wait(1f);
		Controll player = Play.Player.GetComponent<Controll>();
		Assert.Equal(25f * 1.4f, player.speed, 3);
		Assert.Equal(0, PlayerPrefs.GetInt("SpeedStart"));
		Game.Wait(10f);
		Assert.Equal(7f, player.bonusKillerTime);
		Assert.Equal(15f, player.iAttackMax);
	}

	[Fact]
	public void TheClaimVideoMultipliesTheRoundsGold()
	{
		Play.Round();
		Play.Win();
		int gold = PlayerPrefs.GetInt("Gold");
		Game.Tap("b_claim");
		Game.Wait(0.02f);
		Assert.Equal(gold * 3, PlayerPrefs.GetInt("Gold"));
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	// An armed bot touches the player: the game holds still on the revival offer.
	static GameObject Killed()
	{
		Play.Round();
		GameObject bot = Play.Bots[0];
		Play.Drop("Knife", bot);
		Play.Touch(bot, Play.Player);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, GameObject.Find("FreeVideoPanel").transform.localPosition.y);
		return bot;
	}

	[Fact]
	public void YesToTheRevivalOfferRevivesWithAShield()
	{
		GameObject bot = Killed();
		Game.Tap("b_revivalYes");
		Game.Wait(0.02f);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Play.Player.GetComponent<Controll>().Shield);
		Play.Touch(bot, Play.Player);
		Assert.Equal("Player", Play.Player.tag);
	}

	[Fact]
	public void NoToTheRevivalOfferLeavesThePlayerDeadAndPlaced()
	{
		Killed();
		Game.Tap("b_revivalNo");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Play.Player.GetComponent<Controll>());
		Assert.Equal("小明", Play.Text("place8/t_name"));
		Game.Wait(1.6f);
		Assert.Equal("失败", Play.Text("t_endStatus"));
	}

	[Fact]
	public void ASkinAndAHatAreUnlockedByVideo()
	{
		Play.Boot();
		Game.Tap("b_skins");
		Game.Tap("skinScreen/b_video");
		Game.Tap("b_back");
		Game.Tap("b_hats");
		Game.Tap("hatScreen/b_video");
		Game.Wait(0.02f);
		int skins = 0, hats = 0;
		for (int i = 1; i < 4; i++)
		{
			skins += PlayerPrefs.GetInt("Skin" + i);
			hats += PlayerPrefs.GetInt("Hat" + i);
		}
		Assert.Equal(1, skins);
		Assert.Equal(1, hats);
	}
}
