/*
 * Loading screen that loads nextSceneName in the background with activation held back. Update adds
 * 0.01 per frame at normal time scale to timeC and lets the scene switch in once timeC passes
 * timeB.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TurnTo : MonoBehaviour
{
	public string nextSceneName;

	private AsyncOperation async;

	public float timeB;

	private float timeC;

	private void Start()
	{
		if (!PlayerPrefs.HasKey("LevelShow"))
		{
			PlayerPrefs.SetInt("LevelShow", 1);
		}
		StartCoroutine("LoadScene");
	}

	private IEnumerator LoadScene()
	{
		async = SceneManager.LoadSceneAsync(nextSceneName);
		async.allowSceneActivation = false;
		while (!async.isDone)
		{
			yield return null;
		}
	}

	private void Update()
	{
		timeC += Time.timeScale * 0.01f;
		if (timeC > timeB)
		{
			async.allowSceneActivation = true;
		}
	}
}
