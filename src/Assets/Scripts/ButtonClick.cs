/*
 * Plays a one-shot pop on the object. It first shrinks to 80% of its scale, then grows at 1.5
 * units per second to 110%, then shrinks back to the original size and removes only this
 * component. For an original scale of 1, the grow leg takes 0.2 s and the return about 0.07 s.
 */
using UnityEngine;

public class ButtonClickEffect : MonoBehaviour {

	// Use this for initialization
	float timer;
	float speed;
	float start_x;
	int step;//0 - увеличиваем, 1 - уменьшаем

	void Start () {
		start_x = gameObject.transform.localScale.x;

		gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * 0.8f, gameObject.transform.localScale.y * 0.8f, gameObject.transform.localScale.z * 0.8f);
		speed = 1.5f;
	}
	
	// Update is called once per frame
	void Update () {
		float sc = gameObject.transform.localScale.x;
		timer += Time.deltaTime;
		if(step == 0){

			// All three axes are rebuilt from the current x, so the object ends up uniformly
			// scaled.
			gameObject.transform.localScale = new Vector3(sc + Time.deltaTime * speed, sc + Time.deltaTime * speed, sc + Time.deltaTime * speed);

			if(gameObject.transform.localScale.x > start_x * 1.1f){
				gameObject.transform.localScale = new Vector3(start_x * 1.1f, start_x * 1.1f, start_x * 1.1f);
				step = 1;
			}

		}else{
			gameObject.transform.localScale = new Vector3(sc - Time.deltaTime * speed, sc - Time.deltaTime * speed, sc - Time.deltaTime * speed);

			if(gameObject.transform.localScale.x < start_x){
				gameObject.transform.localScale = new Vector3(start_x, start_x, start_x);
				Destroy(this);
			}
		}
	}
}
