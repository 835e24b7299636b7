/*
 * Drives a bar on a hero from the Controll on its grandparent. The bar's width is iAttack divided
 * by iAttackMax, plus 0.01. The parent holder follows the hero while that ratio is positive and is
 * parked at 999 otherwise. Example: 3 of 6 gives a width of 0.51.
 */
using UnityEngine;

public class RefreshKiller : MonoBehaviour {

	private GameObject hero;
	private GameObject par;
	// Use this for initialization
	void Awake () {
		hero = base.transform.parent.transform.parent.transform.gameObject;
		par = base.transform.parent.transform.gameObject;
		par.transform.localPosition = new Vector3 (999f, 999f, 999f);
	}
	// Update is called once per frame
	void Update () {
		if (hero.GetComponent<Controll> ()) {
			float attackMax = hero.GetComponent<Controll> ().iAttackMax;
			if (attackMax > 0) {
				float size = hero.GetComponent<Controll> ().iAttack * (1f/attackMax);
				base.transform.localScale = new Vector3 (0.01f + size, 1f, 1f);
				if (size <= 0) {
					par.transform.localPosition = new Vector3 (999f, 999f, 999f);
				} else {
					par.transform.position = hero.transform.position;
				}
			}
		}

	}
}
