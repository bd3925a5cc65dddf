/*
 * Each frame, sets TimeManager.scale to 0 once when GameData.isStop turns on without a win, and
 * back to 1 once when it turns off.
 */
using UnityEngine;

public class physicStop : MonoBehaviour {
	Vector3 saveVelocity;
	Vector3 saveAngleVelocity;
	bool hasSave;
	void Start () {
	
	}

	void Update () {
		if (GameData.isStop && !hasSave) {
			hasSave=true;
			if(!GameData.isWin)
				TimeManager.scale=0;
			Debug.Log("dsfsdfd");
		}
		if (!GameData.isStop && hasSave) {
			TimeManager.scale=1;
			hasSave=false;
		}
	}
	void FixUpdate(){

	}
}
