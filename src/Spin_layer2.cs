/*
 * Spins its object about local up at SpinSpeed degrees per second.
 */
using UnityEngine;

public class Spin_layer2 : MonoBehaviour {
	
	public float SpinSpeed = 10.0f;
	
	void Start () {
		
	}
	
	void FixedUpdate () {
		transform.Rotate(Vector3.up,SpinSpeed *Time.deltaTime);
	}
	
}
