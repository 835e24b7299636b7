/*
 * Each late frame eases the camera toward a point 30 above and 15 behind the hero. After
 * SetFieldView, it also moves the orthographic size 7 units per second toward a target until it
 * passes it, then snaps to it.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {

	public float speed;
	public GameObject hero;

	float view;
	bool doview;
	float correct;


	// Use this for initialization
	void Start () {
		view = 60f;
	}

	void LateUpdate () {
		if(hero){
			transform.position = Vector3.Lerp(transform.position, hero.transform.position + new Vector3(0f, 30f, -15f), Time.deltaTime * speed);
		}

		if (doview) {
			Camera.main.orthographicSize += Time.deltaTime * correct * 7f;

			if (correct == 1) {
				if (Camera.main.orthographicSize > view) {
					Camera.main.orthographicSize = view;
					doview = false;
				}
			} else {
				if (Camera.main.orthographicSize < view) {
					Camera.main.orthographicSize = view;
					doview = false;
				}
			}
		}
	}

	public void SetFieldView(Vector2 vec){
		view = vec.x;
		// A y of 1 grows the size; any other value is checked as shrinking.
		correct = vec.y;
		doview = true;
	}
}
