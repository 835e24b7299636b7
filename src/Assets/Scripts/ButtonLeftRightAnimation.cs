using UnityEngine;

public class ButtonLeftRightAnimation : MonoBehaviour {

	public int invers;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
