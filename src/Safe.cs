/*
 * When this trigger meets an object tagged "Teren" while DataStatic.isonair is set, any x or y
 * velocity of RBody below -15 is clamped to -15, so a y of -22 becomes -15; other values stay
 * unchanged.
 */
using UnityEngine;

public class Safe : MonoBehaviour {
	public GameObject RBody;
	void OnTriggerEnter(Collider other)
	{
	
		if(other.collider.gameObject.tag=="Teren" && DataStatic.isonair)
		{
			if(RBody.rigidbody.velocity.y < -15.0)
				RBody.rigidbody.velocity=new Vector3(RBody.rigidbody.velocity.x,-15.0f,RBody.rigidbody.velocity.z);
			if(RBody.rigidbody.velocity.x < -15.0f)
				RBody.rigidbody.velocity=new Vector3(-15.0f,RBody.rigidbody.velocity.y,RBody.rigidbody.velocity.z);
			
		}
	}
}
