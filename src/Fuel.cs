/*
 * When a collider rooted under a Car-tagged object enters, this refills CarScript.fuel to 100 and
 * destroys itself.
 */
using UnityEngine;

public class Fuel : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		if (other.transform.root.tag == "Car")
		{
			CarScript.fuel = 100;
			Destroy(gameObject);
		}
	}
}
