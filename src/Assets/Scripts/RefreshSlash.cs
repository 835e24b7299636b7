/*
 * Scales a bar to ad_temp divided by attackDelay, read from the grandparent's Controll. The parent
 * holder follows the hero while the ratio is below 1 and is parked at 999 once it reaches 1.
 * Example: 0.5 of 2 gives a quarter width.
 */
using UnityEngine;

public class RefreshSlash : MonoBehaviour {
	
	private GameObject hero;
	private GameObject par;
	// Use this for initialization
	void Awake () {
		hero = base.transform.parent.transform.parent.transform.gameObject;
		par = base.transform.parent.transform.gameObject;

	}
	// Update is called once per frame
	void Update () {
		if (hero.GetComponent<Controll> ()) {
			float attackDelay = hero.GetComponent<Controll> ().attackDelay;
			float size = (hero.GetComponent<Controll> ().ad_temp * (1f/attackDelay));
			base.transform.localScale = new Vector3 (size, 1f, 1f);

			if (size >= 1f) {
				par.transform.localPosition = new Vector3 (999f, 999f, 999f);
			} else {
				par.transform.position = hero.transform.position;
			}
		}

	}
}
