/*
 * Starts loading the scene named by the static changeSceneName in the background and shows its
 * load progress in a text mesh each frame.
 */
using UnityEngine;
using System.Collections;

public class changeScene : MonoBehaviour {
	
	AsyncOperation async; 
	public static string changeSceneName = "sad";
	public tk2dTextMesh text;
	 
	void Start () {
		StartCoroutine (loadScene());
	}
	IEnumerator loadScene()  
	{  
		async = Application.LoadLevelAsync (changeSceneName);
		yield return async; 
	}   
	
	void Update () {
		// Concatenating with an empty string turns the float progress into text.
		text.text = string.Empty + async.progress;
		text.Commit ();
	}
}
