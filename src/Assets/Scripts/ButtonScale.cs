/*
 * Pulses an object's x and y scale without end between its starting size and that size times
 * scale, keeping z at 1; step starts at 1, so the first leg shrinks.
 */
using UnityEngine;

public class ButtonZfix : MonoBehaviour {
	
	float sc;
	float startSc;
	int step;//0 - увеличиваем, 1 - уменьшаем

	public float scale;
	public float speed;

	// Use this for initialization
	void Start () {
		sc = gameObject.transform.localScale.x;
		startSc = sc;
		// Zero inspector values fall back to 0.3 per second and 1.2 times.
		if(speed == 0){
			speed = 0.3f;
		}
		if(scale == 0){
			scale = 1.2f;
		}
		step = 1;
	}
	
	// Update is called once per frame
	void Update () {
		if(step == 0){
			sc += Time.deltaTime * speed;
			gameObject.transform.localScale = new Vector3(sc, sc, 1f);
			if(sc > startSc * scale){
				step = 1;
			}

		}else{
			sc -= Time.deltaTime * speed;
			gameObject.transform.localScale = new Vector3(sc, sc, 1f);
			if(sc < startSc){
				step = 0;
			}
		}

	}
}
