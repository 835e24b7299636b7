using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// What a person does on the phone, played through the Unity player: each command then lets one frame pass.
public static class Game
{
	// Starts the first scene and plays on until the menu is up.
	public static void Boot()
	{
		Scenes.Register();
		UnityPlayer.LoadScene("start");
		for (int frame = 0; frame < 500 && SceneManager.GetActiveScene().name != "MainMenu"; frame++) UnityPlayer.Step();
		UnityPlayer.Step();
	}

	// On the screen: active, and not moved off it as the scripts hide panels.
	static bool InView(GameObject go)
	{
		Vector3 p = go.transform.position;
		return go.activeInHierarchy && Math.Abs(p.x) < 900f && Math.Abs(p.y) < 900f;
	}

	// A tap reaches what the button is wired to only while its Button is enabled and its object in view.
	public static bool Tap(string name)
	{
		GameObject go = GameObject.Find(name);
		Button button = go == null ? null : go.GetComponent<Button>();
		bool tapped = button != null && button.enabled && InView(go);
		if (tapped) button.onClick();
		UnityPlayer.Step();
		return tapped;
	}

	// Types into the menu's input field; false where the screen has none (a round, the tutorial).
	public static bool Type(string text)
	{
		GameObject go = GameObject.Find("InputField");
		InputField field = go == null ? null : go.GetComponent<InputField>();
		if (field != null)
		{
			field.text = text;
			field.onEndEdit();
		}
		UnityPlayer.Step();
		return field != null;
	}

	// The finger holds the joystick at x y; lifting it slashes.
	public static void Stick(float x, float y)
	{
		UnityPlayer.Joystick(x, y);
		UnityPlayer.Touch(true);
		UnityPlayer.Step();
	}

	public static void Lift()
	{
		UnityPlayer.Joystick(0f, 0f);
		UnityPlayer.Touch(false);
		UnityPlayer.Step();
	}

	public static void Wait(float seconds) { UnityPlayer.Run(seconds); }

	// The active scene, the texts in view, and in a round each player.
	public static string Screen()
	{
		var screen = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
		var buttons = new StringBuilder("  buttons:");
		foreach (GameObject go in UnityPlayer.SceneObjects())
		{
			bool inView = InView(go);
			string text = go.GetComponent<Text>() != null ? go.GetComponent<Text>().text : go.GetComponent<InputField>() != null ? go.GetComponent<InputField>().text : "";
			if (inView && text != "") screen.Append("  " + go.name + ": " + text + "\n");
			if (inView && go.GetComponent<Button>() != null && go.GetComponent<Button>().enabled) buttons.Append(" " + (go.transform.parent == null ? "" : go.transform.parent.name + "/") + go.name);
			Transform dead = go.transform.Find("deadAnim");
			if (dead != null && go.transform.parent == null)
				screen.Append("  player " + go.name + " at " + go.transform.position + ", " + go.tag + (dead.gameObject.activeSelf ? ", dead" : ", alive") + "\n");
		}
		return screen.Append(buttons).Append("\n").ToString();
	}
}

public static class Program
{
	public static void Main()
	{
		Game.Boot();
		Console.Write(Game.Screen());
		for (string line; (line = Console.ReadLine()) != null;)
		{
			string[] words = line.Split(' ', 2);
			string rest = words.Length > 1 ? words[1] : "";
			string[] xy = rest.Split(' ');
			if (words[0] == "tap" && !Game.Tap(rest)) Console.WriteLine("no button " + rest + " to tap");
			else if (words[0] == "name" && !Game.Type(rest)) Console.WriteLine("no input field to type in");
			else if (words[0] == "stick") Game.Stick(Number(xy[0]), Number(xy[xy.Length - 1]));
			else if (words[0] == "lift") Game.Lift();
			else if (words[0] == "wait") Game.Wait(Number(rest));
			else if (words[0] == "show") Console.Write(Game.Screen());
			else if (words[0] == "quit") return;
			else if (words[0] != "tap" && words[0] != "name") Console.WriteLine("commands: tap NAME | name NICKNAME | stick X Y | lift | wait SECONDS | show | quit");
		}
	}

	static float Number(string text)
	{
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : 0f;
	}
}
