using UnityEngine;

// Spins the air-drop crate while it falls.
public class Rotate : MonoBehaviour
{
	public float speed;

	private void Update()
	{
		base.transform.localEulerAngles = base.transform.localEulerAngles + new Vector3(0f, speed * Time.deltaTime, 0f);
	}
}
