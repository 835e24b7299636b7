/*
 * At start, gives this MeshRenderer the material of fromMaterial's SkinnedMeshRenderer, then
 * removes this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class CopyMaterial: MonoBehaviour {

	public GameObject fromMaterial;

	// Use this for initialization
	void Start () {
		
		this.GetComponent<MeshRenderer>().material = fromMaterial.GetComponent<SkinnedMeshRenderer>().material;
		Destroy (this);
	}
}
