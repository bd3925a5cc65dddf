using UnityEngine;

public class LoadingWidgetInstance : MonoBehaviour {
    public GameObject loadingPlayerPrefs;

    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
        // Writes a log line every frame this component is active.
        Debug.Log("Update Instantiate");
    }
}
