/*
 * Applies a one-time penalty: the first collision with an object named Car or Carrier takes 3
 * seconds off GameData.gameTime and, if sound is on, plays the hit sound at the sound volume.
 * hasHit blocks every later hit.
 */
using UnityEngine;

public class DongtaiBody : MonoBehaviour 
{
    public AudioSource hitSound;
    bool hasHit=false;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    void OnCollisionEnter(Collision collision)
    {
        if (!hasHit)
        {
            if (collision.gameObject.name == "Car" || collision.gameObject.name == "Carrier")
            {
                GameData.gameTime -= 3;
                if(GameData.isOnSound)
                {
                    hitSound.volume = GameData.soundValue;
                    hitSound.Play();
                }
                hasHit = true;
            }
            
        }
    }
       
}
