using UnityEngine;
/// <summary>
/// Blinks the renderer: off at i=0, on at i=FlashSpeed/2, counting once per frame.
/// </summary>
public class FlashControl : MonoBehaviour {
   
    int i = 5;
    public   int FlashSpeed = 10;
    
   
	// Use this for initialization
	
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        if (i == 0)
        {
            gameObject.GetComponent<Renderer>().enabled = false;
        }
        else if (i == FlashSpeed / 2)
        {
            gameObject.GetComponent<Renderer>().enabled = true;
        }

        i = i + 1;
        // Wraps i to 0..FlashSpeed-1; with the default 10 the object is off for 5 frames, on for
        // 5.
        i = i % FlashSpeed;
	}
}
