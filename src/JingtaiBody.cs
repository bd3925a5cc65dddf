/*
 * Ends the game when an object named Car or Carrier hits this body. It plays the hit sound at the
 * stored volume if sound is on, and vibrates the handheld device.
 */
using UnityEngine;

public class JingtaiBody : MonoBehaviour
{
    public AudioSource hitSound;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "Car" || collision.gameObject.name == "Carrier")
        {
            GameData.isGameOver = true;
            if (GameData.isOnSound)
            {
                hitSound.volume = GameData.soundValue;
                hitSound.Play();
            }
            Handheld.Vibrate();
        }
    }

}
