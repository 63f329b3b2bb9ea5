/*
 * When a collider rooted under a Car-tagged object enters, this adds valoare to Meniu_all.coins
 * and destroys itself.
 */
using UnityEngine;

public class Coins : MonoBehaviour
{
	public int valoare;

	void OnTriggerEnter(Collider other)
	{
		if (other.transform.root.tag == "Car")
		{
			Meniu_all.coins += valoare;
			Destroy(gameObject);
		}
	}
}
