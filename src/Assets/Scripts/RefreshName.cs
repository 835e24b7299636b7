using UnityEngine;
using UnityEngine.UI;

// The name label over a player: gives its player a name and keeps to its position.
public class RefreshName : MonoBehaviour {

	private GameObject hero;
	// Use this for initialization
	void Awake () {
		hero = base.transform.parent.transform.gameObject;
	}

	void Start () {
		if (hero.GetComponent<Controll> ().Bot) {
			hero.name = Menu.names [Random.Range (0, Menu.names.Length)];
		} else {
			hero.name = PlayerPrefs.GetString ("Nickname");
		}
		GetComponent<Text> ().text = hero.name;
	}
	// Update is called once per frame
	void Update () {
		if (hero) {
			base.transform.position = hero.transform.position;
		}
	}
}
