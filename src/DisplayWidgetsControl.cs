/*
 * Shows its widgets only on the first run. Start destroys the object if the Display preference is
 * already 1 and otherwise sets it to 1, and the first button also closes it.
 */
using UnityEngine;

public class DisplayWidgetsControl : MonoBehaviour
{

    public GameObject[] widgets;
    public tk2dUIItem[] buttons;
    float time=0.5f;
	// Use this for initialization
    void OnEnable()
    {
        buttons[0].OnClick += OnDestroyDisplay;
         
    }

    void OnDisable()
    {
        buttons[0].OnClick -= OnDestroyDisplay;
        
    }
	void Start () 
    {
		if(PlayerPrefs.GetInt("Display",-1)==1)
        {
            Destroy(gameObject);
        }
        else
        {
            PlayerPrefs.SetInt("Display",1);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
    void OnGUI()
    {
    }
    void OnDestroyDisplay()
    {
        Destroy(gameObject);
    }
}
