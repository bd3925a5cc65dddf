using UnityEngine;
using System.Collections;
public class FlashControlScale : MonoBehaviour {

    public Vector3 localScale;
   
    int i = 5;
    public int flashSpeed = 10;
    public float scale = 0.8f;
    
    public float deltaTime = 0.5f;
	// Use this for initialization
	
	void Start () {

        // Keeps the starting scale in the public field.
        localScale = gameObject.transform.localScale;
	    
	}
	
	// Update is called once per frame
	void Update () {
      
	}

    IEnumerator loop()
    {
        while(true)
        {
            yield return new  WaitForSeconds(deltaTime*1);
            Debug.Log("Loop");
            flash();
        }
    }

    /// <summary>
    /// Only logs and waits; it scales nothing.
    /// </summary>
    IEnumerator flash()
    {
        
        Debug.Log("scale");
        yield return new WaitForSeconds(deltaTime);
        Debug.Log("Local");
        
        yield return new WaitForSeconds(deltaTime);
       
    }
}
