/*
 * Drops an item crate from the sky. SetItem lifts the crate 60 units along its own up axis and
 * stores its landing x and z. Update then lowers it 15 units per second while the shadow grows 0.2
 * per second. Once y drops below 0, it lands, spawns GameManager's Items[item] there and adds that
 * item to the minimap.
 */
using UnityEngine;

public class BoxAir : MonoBehaviour
{
	public int item;

	public GameObject parachute;

	public GameObject box;

	public GameObject shadow;

	private float scales;

	private float x;

	private float z;

	public void SetItem(int num)
	{
		item = num;
		// Detached before the lift, so the shadow stays on the ground.
		shadow.transform.parent = null;
		base.transform.Translate(Vector3.up * 60f);
		x = base.transform.position.x;
		z = base.transform.position.z;
	}

	private void Update()
	{
		base.transform.Translate(Vector3.up * -Time.deltaTime * 15f);
		scales += Time.deltaTime * 0.2f;
		shadow.transform.localScale = new Vector3(scales, scales, scales);
		if (!(base.transform.position.y < 0f))
		{
			return;
		}
		base.transform.position = new Vector3(x, 0f, z);
		Object.Destroy(box.GetComponent<Rotate>());
		box.GetComponent<Animation>().Play();
		GameObject prefab = GameObject.Find("GameManager").GetComponent<GameManager>().Items[item];
		GameObject dropped = Object.Instantiate(prefab, base.transform.position, base.transform.rotation);
		dropped.name = prefab.name;
		Object.Destroy(base.gameObject, 3f);
		Object.Destroy(shadow);
		Object.Destroy(parachute);
		Object.Destroy(this);
		if (dropped)
		{
			GameObject.Find("map").GetComponent<miniMap>().CreateOnMap(dropped);
		}
	}
}
