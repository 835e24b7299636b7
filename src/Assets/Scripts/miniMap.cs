/*
 * Keeps a mini-map marker for each target handed to CreateOnMap. A marker is made from the point
 * prefab under this object, and a player's marker shows its Icon. Each frame Update follows its
 * target's position or removes the marker once the target is gone.
 */
using System.Collections.Generic;
using UnityEngine;

// The round's mini-map: a marker for each dropped item and each bot, kept at its place until it is gone.
public class miniMap : MonoBehaviour
{
	public GameObject point;

	public float scale;

	private List<Component> targets = new List<Component>();

	private List<GameObject> points = new List<GameObject>();

	public void CreateOnMap(GameObject target)
	{
		GameObject newPoint = Object.Instantiate(point, base.transform.position, base.transform.rotation);
		newPoint.transform.parent = base.transform;
		// A Controll target is tracked through its Controll, and any other target through its
		// Transform. Either tests false once destroyed, which is how Update drops the marker.
		Component life = target.transform;
		if (target.GetComponent<Controll>())
		{
			life = target.GetComponent<Controll>();
			newPoint.GetComponent<SpriteRenderer>().sprite = target.GetComponent<Controll>().Icon;
		}
		targets.Add(life);
		points.Add(newPoint);
	}

	private void Update()
	{
		// Walks backwards so that RemoveAt leaves the indices still to visit unchanged.
		for (int i = targets.Count - 1; i >= 0; i--)
		{
			if (!targets[i])
			{
				Object.Destroy(points[i]);
				targets.RemoveAt(i);
				points.RemoveAt(i);
			}
			else
			{
				// World x maps to map x and world z to map y, both multiplied by scale.
				points[i].transform.localPosition = new Vector3(targets[i].transform.position.x * scale, targets[i].transform.position.z * scale, 0f);
			}
		}
	}
}
