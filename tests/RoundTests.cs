using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RoundTests
{
	[Fact]
	public void PlayersSpawnTheCountdownStartsTheRoundAndCratesDropItems()
	{
		Play.Boot(() => PlayerPrefs.SetInt("StartGameCount", 1));
		Game.Tap("b_Play");
		Game.Tap("b_noThanks");
		Game.Wait(3f);
		// Eight tagged players count the local one together with the bots.
		Assert.Equal(8, GameObject.FindGameObjectsWithTag("Player").Length);
		Assert.Equal("8/8", Play.Text("t_countPlayers"));
		// Movement stays disabled until the countdown ends.
		Assert.False(Play.Player.GetComponent<Controll>().enabled);
		Game.Wait(1f);
		Assert.True(GameObject.Find("gameStarting").activeSelf);
		// The countdown starts one second in and runs three more; the extra tenth gives frame
		// margin.
		Game.Wait(3.1f);
		Assert.All(GameObject.FindGameObjectsWithTag("Player"), p => Assert.True(p.GetComponent<Controll>().startPlay));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Item"));
		bool dropped = false;
		// The OR keeps a single sighting, so an item that is picked up or removed before the loop
		// ends still counts.
		for (int frame = 0; frame < 225; frame++, UnityPlayer.Step()) dropped |= GameObject.FindGameObjectsWithTag("Item").Length > 0;
		Assert.True(dropped);
	}

	[Fact]
	public void ThePlayerMovesWithTheJoystickAndSlashesOnLifting()
	{
		Play.Round();
		float x = Play.Player.transform.position.x;
		Game.Stick(1f, 0f);
		Game.Wait(0.5f);
		Assert.True(Play.Player.transform.position.x > x + 1f);
		Assert.True(Play.Player.transform.Find("skin").GetComponent<Animator>().GetBool("Run"));
		// Lifting the stick releases the attack; no further frame is stepped before checking.
		Game.Lift();
		Assert.True(Play.Player.transform.Find("skin").GetComponent<Animator>().GetBool("Attack"));
		Assert.True(Play.Get<AudioSource>("s_slide").isPlaying);
	}

	[Fact]
	public void EachItemDoesWhatControllSays()
	{
		Play.Round();
		GameObject player = Play.Player;
		Controll controll = player.GetComponent<Controll>();
		Play.Drop("Knife", player);
		// Holding a weapon retags the player as Enemy.
		Assert.Equal("Enemy", player.tag);
		Assert.True(controll.weapon.activeSelf);
		Assert.Equal("捡到武器", Play.Text("t_itemUp"));
		Play.Drop("Flamegun", player);
		Assert.Equal(2, controll.attackType);
		Assert.NotNull(controll.weaponSkin.GetComponent<OnOtherWeapon>());
		Play.Drop("Speed", player);
		Assert.True(player.transform.Find("effect_speed").gameObject.activeSelf);
		Play.Drop("Cam", player);
		// The camera zoom eases out over time, so only a size above 16 is checked.
		Game.Wait(0.5f);
		Assert.True(Camera.main.orthographicSize > 16f);
		Play.Drop("Shield", player);
		Assert.True(controll.Shield);
		Play.Drop("Jetpack", player);
		Assert.NotNull(player.transform.Find("hand/jetpack(Clone)"));
		// After eight seconds the timed items have run out: the shield drops, the tag returns to
		// Player and the jetpack is removed.
		Game.Wait(8f);
		Assert.False(controll.Shield);
		Assert.Equal("Player", player.tag);
		Assert.Null(player.transform.Find("hand/jetpack(Clone)"));
	}

	[Fact]
	public void KillsCountAndTheLastOneStandingWinsGoldAndALevel()
	{
		Play.Round();
		Assert.Equal("小明", Play.Player.name);
		Play.Drop("Knife", Play.Player);
		Play.Touch(Play.Bots[0], Play.Player);
		Assert.Equal(1, Play.Player.GetComponent<Controll>().killCount);
		Assert.Equal("7/8", Play.Text("t_countPlayers"));
		Assert.Contains(Play.Text("place8/t_name"), Menu.names);
		Play.Win();
		Assert.Equal(Vector3.zero, GameObject.Find("GameFinished").transform.localPosition);
		Assert.Equal("胜利", Play.Text("t_endStatus"));
		Assert.Equal("小明", Play.Text("place1/t_name"));
		Assert.Equal("7", Play.Text("place1/t_kills"));
		// The three awards sum to 63 gold.
		Assert.Equal(14 + 35 + 14, PlayerPrefs.GetInt("Gold"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal(2, PlayerPrefs.GetInt("LevelShow"));
	}

	[Fact]
	public void AnUnarmedBotFleesAnArmedPlayerNearBy()
	{
		Play.Round();
		Play.Drop("Knife", Play.Player);
		Controll bot = Play.Bots[0].GetComponent<Controll>();
		// Scaling the position by 0.6 puts the bot on the line from the origin to the player, 60%
		// of the way along.
		bot.transform.position = Play.Player.transform.position * 0.6f;
		// A zero hold timer makes the bot pick a new target on the next step.
		bot.timerHoldTarget = 0f;
		UnityPlayer.Step();
		Assert.Same(Play.Player, bot.botTarget);
		float distance = Vector3.Distance(bot.transform.position, Play.Player.transform.position);
		Game.Wait(0.3f);
		Assert.True(Vector3.Distance(bot.transform.position, Play.Player.transform.position) > distance + 1f);
	}

	[Fact]
	public void TheTutorialLeadsFromTheKnifeToTheEnemyAndBack()
	{
		Play.Boot(() => PlayerPrefs.SetString("Nickname", "小明"));
		Game.Tap("b_Play");
		Game.Stick(0f, 1f);
		Assert.Null(GameObject.Find("tutorialMove"));
		Assert.True(GameObject.Find("Box_air").activeSelf);
		Game.Wait(1.1f);
		Game.Stick(0f, 0f);
		Game.Wait(1.2f);
		Assert.Equal("Enemy", Play.Player.tag);
		Assert.Equal(0f, GameObject.Find("tutor2").transform.localPosition.x);
		GameObject enemy = Play.Bots[0];
		Assert.Contains(enemy.name, Menu.names);
		Play.Touch(enemy, Play.Player);
		Assert.Equal("Untagged", enemy.tag);
		Assert.Equal(85f, GameObject.Find("tutor3").transform.localPosition.y);
		Game.Lift();
		Game.Wait(3f);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void NoThanksOnTheEndBoardShowsTheInterstitialAndGoesBackToTheMenu()
	{
		Play.Round();
		Play.Win();
		// The button ignores taps until the end board has been shown for a while, so the first tap
		// reports false.
		Assert.False(Game.Tap("b_nothx"));
		Game.Wait(2.3f);
		string log = Play.Output(() => Game.Tap("b_nothx"));
		Assert.Contains("[activity] show_Inter_Ad()", log);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}
}
