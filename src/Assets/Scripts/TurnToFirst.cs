/*
 * Loads the scene named firstScene as soon as this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TurnToFirst : MonoBehaviour
{
	private void Start()
	{
		SceneManager.LoadScene("firstScene");
	}
}
