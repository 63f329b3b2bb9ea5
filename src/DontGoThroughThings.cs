/*
 * A Unity component that exposes a layer mask and a skin width of 1 as Inspector-editable fields,
 * and holds private extent, position and rigidbody fields.
 */
using UnityEngine;

public class DontGoThroughThings : MonoBehaviour {
	
	public LayerMask layerMask;
	public float skinWidth = 1f;
	
	private float minimumExtent; 
	private float partialExtent; 
	private float sqrMinimumExtent;
	private Vector3 previousPosition; 
	private Rigidbody myRigidbody;
	
	void Awake () 
	{ 
	}
	
	void FixedUpdate ()
	{
		
	}
}
