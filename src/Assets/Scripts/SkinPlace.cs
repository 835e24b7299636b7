/*
 * Shows a preview of the selected hero skin as a child of this object. Start loads the skin
 * prefabs from GameManager and places the saved CurSkin. The refresh methods, called by buttons
 * and by Menu after an unlock, save the choice in PlayerPrefs and rebuild the preview through
 * PlaceSkin.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SkinPlace : MonoBehaviour {

	GameObject[] skins;

	// Use this for initialization
	void Start () {
		skins = GameObject.Find ("GameManager").GetComponent<GameManager> ().Skins;
		PlaceSkin (PlayerPrefs.GetInt ("CurSkin"));
	}

	public void VideoSkin(){
		if (GlobalValue.VideoAppear == 1) {
			Camera.main.GetComponent<Service>().CallVideo(6);
		}

	}

	public void VideoHat(){
		if (GlobalValue.VideoAppear == 1) {
			Camera.main.GetComponent<Service>().CallVideo(7);
		}
	}

	public void RefreshSkin(GameObject btn){
		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();

		// The button's name must be the skin index in digits, or int.Parse throws.
		int num = int.Parse (btn.name);
		PlayerPrefs.SetInt ("CurSkin", num);
		PlaceSkin (num);
	}

	public void RefreshSkinHat(GameObject btn){
		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();

		int num = int.Parse (btn.name);
		PlayerPrefs.SetInt ("CurHat", num);
		// Only CurHat is stored; the preview is rebuilt from the current skin, not from the hat
		// index.
		PlaceSkin (PlayerPrefs.GetInt ("CurSkin"));
	}

	public void PlaceSkin(int num){

		foreach(Transform child in transform)
		{
			// Destroy takes effect at the end of the frame, so enumerating the children is not
			// disturbed.
			Destroy (child.gameObject);
		}

		GameObject skin = Instantiate (skins [num], gameObject.transform.position, gameObject.transform.rotation);
		foreach(Transform child in skin.transform)
		{
			// Gameplay children are stripped by name; children with any other name stay in the
			// preview.
			if (child.name == "downCircle") {
				Destroy(child.gameObject);
			}
			if (child.name == "wayCircle") {
				Destroy(child.gameObject);
			}
			if (child.name == "RefreshSlash") {
				Destroy(child.gameObject);
			}
			if (child.name == "RefreshKiller") {
				Destroy(child.gameObject);

			}
			if (child.name == "deadAnim") {
				Destroy(child.gameObject);
			}
			if (child.name == "playerName") {
				Destroy(child.gameObject);
			}
		}

		skin.transform.parent = gameObject.transform;
	}
}
