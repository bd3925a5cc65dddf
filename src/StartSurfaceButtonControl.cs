using UnityEngine;
using System.Collections;

public class StartSurfaceButtonControl : MonoBehaviour
{
    public tk2dSprite t_Pic;
    public tk2dSprite t_txt;
    public tk2dSpriteAnimator animator;
    public float deltaTime = 1f;
    // Use this for initialization
    void Start()
    {
        HidePic();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Zero scale keeps the picture and text hidden until OpenBox runs.
    /// </summary>
    public void HidePic()
    {
        animator.GetComponent<tk2dSpriteAnimator>().Stop();
        t_Pic.transform.localScale = new Vector3(0, 0, 0);
        t_txt.transform.localScale = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Returns how long the reveal takes so callers can wait. With time 1, the reveal starts at
    /// 0.5 s and its tweens end at 1.5 s.
    /// </summary>
    public float OpenBox(float time = 1)
    {
        deltaTime = time;
        animator.GetComponent<tk2dSpriteAnimator>().Play("Open");
        StartCoroutine(ShowPic(deltaTime));

        return deltaTime * 1.5f;
    }

    IEnumerator ShowPic(float sec)
    {
        yield return new WaitForSeconds(sec * 0.5f);
        t_txt.transform.localScale = new Vector3(1, 1, 1);
        // MoveFrom starts the text 0.08 higher and slides it down into place.
        iTween.MoveFrom(t_txt.gameObject, new Vector3(t_txt.transform.position.x, t_txt.transform.position.y + 0.08f, t_txt.transform.position.z), sec);
        t_Pic.transform.localScale = new Vector3(1, 1, 1);
        iTween.ScaleFrom(t_Pic.gameObject, new Vector3(0, 0, 0), sec);
    }
}
