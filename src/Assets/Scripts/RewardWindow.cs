using UnityEngine;

// A reward window ("rewardWindow2" in the menu, "FreeVideoPanel" in a round): brought into view on its message;
// in a round the game holds still while it is up.
public class RewardWindow : MonoBehaviour
{
	public void ShowRewardWindow()
	{
		base.transform.localPosition = Vector3.zero;
		if (!GameObject.Find("GameManager").GetComponent<GameManager>().inMenu)
		{
			Time.timeScale = 0f;
		}
	}
}
