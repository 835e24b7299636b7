/*
 * Checks two game rules by starting a round with the Play helpers, moving or dropping objects, and
 * calling UnityPlayer.Step so the change takes effect before asserting. One test covers the
 * minimap markers and the other covers weapon reach.
 */
using UnityEngine;
using Xunit;

// The rules of the added parts that the jobs rest on.
public class RuleTests
{
	[Fact]
	public void TheMiniMapDropsTheMarkerOfWhatIsGone()
	{
		Play.Round();
		Transform map = GameObject.Find("map").transform;
		int markers = 0;
		// Counting the transform's children gives the number of markers, which starts at seven.
		foreach (Transform marker in map) markers++;
		Assert.Equal(7, markers);
		Play.Drop("Knife", Play.Player);
		Play.Touch(Play.Bots[0], Play.Player);
		// One step applies the knife touch before the children are counted again.
		UnityPlayer.Step();
		int left = 0;
		foreach (Transform marker in map) left++;
		Assert.Equal(6, left);
	}

	[Fact]
	public void AWeaponsReachKillsOnlyByItsOwnersRules()
	{
		Play.Round();
		GameObject player = Play.Player;
		Play.Drop("Shotgun", player);
		GameObject[] bots = Play.Bots;
		Vector3 hand = player.transform.Find("hand").position;
		// Placing the bot 1.5 units along x from the hand puts it in the shotgun's reach, and the
		// test treats Untagged as the kill.
		bots[0].transform.position = hand + new Vector3(1.5f, 0f, 0f);
		UnityPlayer.Step();
		Assert.Equal("Untagged", bots[0].tag);
		Play.Drop("Shield", bots[1]);
		bots[1].transform.position = hand + new Vector3(1.5f, 0f, 0f);
		UnityPlayer.Step();
		// With a shield, the second bot keeps its Player tag, so killCount stays at one.
		Assert.Equal("Player", bots[1].tag);
		Assert.Equal(1, player.GetComponent<Controll>().killCount);
	}
}
