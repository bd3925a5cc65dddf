using UnityEngine;

/// <summary>
/// A named pop-in: Show grows the object from zero back to its own scale, SetHide hides it at once
/// by scaling it to zero, so hidden tweens are still found by name.
/// </summary>
public class UITween : MonoBehaviour
{
    public string tweenName;
    public float time = 0.3f;
    public bool isTweening;

    private Vector3 ownScale;

    void Awake()
    {
        ownScale = transform.localScale;
    }

    public void Show()
    {
        isTweening = true;
        transform.localScale = new Vector3(0, 0, ownScale.z);
        iTween.ScaleTo(gameObject, iTween.Hash("time", time, "x", ownScale.x, "y", ownScale.y, "ignoretimescale", true));
    }

    public void SetHide()
    {
        isTweening = false;
        // A zero-time tween replaces a running pop-in, so it cannot grow the object again.
        iTween.ScaleTo(gameObject, Vector3.zero, 0);
    }

    public static void ShowTween(string name)
    {
        foreach (UITween tween in FindObjectsOfType<UITween>())
        {
            if (tween.tweenName == name)
            {
                tween.Show();
            }
        }
    }

    public static void SetTweenHide(string name)
    {
        foreach (UITween tween in FindObjectsOfType<UITween>())
        {
            if (tween.tweenName == name)
            {
                tween.SetHide();
            }
        }
    }
}
