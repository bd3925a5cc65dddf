/*
 * Drives a loading screen. It resets the time scale and starts the dot animation, then places the
 * stripe at local x -0.9 and slides it right at 1 unit per second until it passes 0.4.
 */
using UnityEngine;

public class LoadingWidgetControl : MonoBehaviour
{
    public tk2dSprite LoadingStripe;
    public tk2dSpriteAnimator animation1;

    // Use this for initialization
    void Start()
    {
        TimeManager.scale = 1.0f;
        if (animation1 != null)
        {
            animation1.GetComponent<tk2dSpriteAnimator>().Play("Dot");
        }
        if (LoadingStripe != null)
        {
            LoadingStripe.transform.localPosition = new Vector3(-0.9f, LoadingStripe.transform.localPosition.y, LoadingStripe.transform.localPosition.z);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (LoadingStripe != null)
        {
            if (LoadingStripe.transform.localPosition.x < 0.4f)
            {
                LoadingStripe.transform.Translate(1.0f * Time.deltaTime, 0, 0);
            }
        }
    }
}
