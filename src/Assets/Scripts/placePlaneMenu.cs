/*
 * Fills one end-board row with place, name and kills; the name is yellow for a human and white for
 * a bot.
 */
using UnityEngine;
using UnityEngine.UI;

// A row of the end-of-round board.
public class placePlaneMenu : MonoBehaviour
{
	public Text placeText;

	public Text nameText;

	public Text killsText;

	public void SetPlayerText(int place, string name, int kills, bool bot)
	{
		placeText.text = "" + place;
		nameText.text = name;
		killsText.text = "" + kills;
		nameText.color = bot ? Color.white : Color.yellow;
	}
}
