using UnityEngine;

// The shotgun, flamethrower and chainsaw kill at their reach: whoever touches the weapon's trigger is handed to its owner.
public class OnOtherWeapon : MonoBehaviour
{
	private Controll owner;

	private void Awake()
	{
		owner = base.transform.root.GetComponent<Controll>();
	}

	private void OnTriggerStay(Collider other)
	{
		if (owner)
		{
			owner.CollisionDo(other.gameObject);
		}
	}
}
