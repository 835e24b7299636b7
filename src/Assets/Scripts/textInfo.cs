using UnityEngine;

// Shows the message panel for a moment, then hides it and removes itself; a newer message restarts the time.
public class textInfo : MonoBehaviour
{
	private float timer = 1.5f;

	private void Awake()
	{
		textInfo shown = GetComponent<textInfo>();
		if (shown != this)
		{
			shown.timer = 1.5f;
			Object.Destroy(this);
		}
		base.transform.localPosition = Vector3.zero;
	}

	private void Update()
	{
		timer -= Time.deltaTime;
		if (timer < 0f)
		{
			base.transform.localPosition = new Vector3(0f, 9999f, 0f);
			Object.Destroy(this);
		}
	}
}
