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
        StartCoroutine(loop());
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
            yield return StartCoroutine(flash());
        }
    }

    /// <summary>
    /// Shrinks to localScale * scale, waits, restores localScale and waits again.
    /// </summary>
    IEnumerator flash()
    {
        
        Debug.Log("scale");
        transform.localScale = localScale * scale;
        yield return new WaitForSeconds(deltaTime);
        Debug.Log("Local");
        transform.localScale = localScale;
        
        yield return new WaitForSeconds(deltaTime);
       
    }
}
