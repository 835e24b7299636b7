using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new run of the game on the example's scenes: fresh PlayerPrefs and statics, a fixed seed.
static class Play
{
	public static void Boot(Action prefs = null, string video = "1")
	{
		PlayerPrefs.DeleteAll();
		prefs?.Invoke();
		GameManager.indexScene = 0;
		GlobalValue.VideoAppear = 0;
		Time.timeScale = 1f;
		AndroidJavaObject.videoButton = video;
		UnityEngine.Random.InitState(7);
		Game.Boot();
	}

	// A stage round past its countdown: the tutorial is done, the player is named 小明.
	public static void Round(Action prefs = null)
	{
		Boot(() => { PlayerPrefs.SetInt("StartGameCount", 1); PlayerPrefs.SetString("Nickname", "小明"); prefs?.Invoke(); });
		Game.Tap("b_Play");
		Game.Tap("b_noThanks");
		Game.Wait(7.1f);
	}

	public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	public static string Text(string name) { return Get<Text>(name).text; }
	public static GameManager Manager { get { return Get<GameManager>("GameManager"); } }
	public static GameObject Player { get { return Manager.PlayerCharacter; } }
	public static GameObject[] Bots { get { return Array.FindAll(GameObject.FindGameObjectsWithTag("Player"), p => p != Player); } }

	// Puts an item on a player, as a crate does when it lands, and lets it be picked up.
	public static GameObject Drop(string item, GameObject at)
	{
		GameObject prefab = Array.Find(Manager.Items, i => i.name == item);
		GameObject dropped = UnityEngine.Object.Instantiate(prefab, at.transform.position, Quaternion.identity);
		dropped.name = prefab.name;
		UnityPlayer.Step();
		return dropped;
	}

	// Puts a bot onto a player for a frame.
	public static void Touch(GameObject bot, GameObject at)
	{
		bot.transform.position = at.transform.position;
		UnityPlayer.Step();
	}

	// The player, armed, touches every bot: the last one standing ends the round.
	public static void Win()
	{
		Drop("Knife", Player);
		foreach (GameObject bot in Bots) Touch(bot, Player);
		Game.Wait(1.6f);
	}

	public static string Output(Action action)
	{
		TextWriter was = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(was); }
		return output.ToString();
	}
}
