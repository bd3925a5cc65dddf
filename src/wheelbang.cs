/*
 * Each frame, moves and turns a wheel model to follow a WheelCollider: a downward ray cast places
 * it on the ground it hits, or at full suspension drop, then it is rotated by steer angle and
 * accumulated spin.
 */
using UnityEngine;

public class wheelbang : MonoBehaviour {

	private float rotationValue;

	public WheelCollider CorrespondingCollider;
	
    // Use this for initialization
    void Start () 
	{
		
    }
    
	// Update is called once per frame
	void Update () 
	{
		RaycastHit hit;
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint( CorrespondingCollider.center );
		
		if ( Physics.Raycast( ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, 
		                     CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius ) )
		{
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
		}
		else
		{
			transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
		}
		
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler( rotationValue, CorrespondingCollider.steerAngle, 90 );
		// rpm times 6 gives degrees per second, so 60 rpm adds 360 degrees each second.
		rotationValue += CorrespondingCollider.rpm * ( 360 / 60 ) * Time.deltaTime;
    }
}
