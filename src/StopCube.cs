/*
 * Times how long a Car or Carrier stays inside this trigger. Entry records the object, each stay
 * callback adds one fixed step, and exit resets the count to zero.
 */
using UnityEngine;

public class StopCube : MonoBehaviour {
    public float time = 0;
    public GameObject hitObject;
    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.attachedRigidbody.gameObject.name == "Car"||other.attachedRigidbody.gameObject.name == "Carrier")
        {
            hitObject = other.attachedRigidbody.gameObject;
        }
    }

    void OnTriggerStay(Collider other)
    {
		if(other.attachedRigidbody.gameObject.name == "Car"||other.attachedRigidbody.gameObject.name == "Carrier")
        {
            // Adds fixedDeltaTime because stay callbacks run on physics steps. Each matching
            // collider inside the trigger adds its own step.
            time += Time.fixedDeltaTime;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if(other.attachedRigidbody.gameObject.name == "Car"||other.attachedRigidbody.gameObject.name == "Carrier")
        {
            time = 0;
        }
    }

}
