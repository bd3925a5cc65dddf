/*
 * Drives a fill-bar UI that eases toward a value. Init sets the maximum and the total shown in the
 * text. FreshInfo records a new current value and sets targetPercent to current/max clamped to
 * 0–1. Update moves currentPercent toward targetPercent at a capped speed, redrawing through
 * FreshPercentInfo on each step. While the bar moves it plays the up or down tweens, and while
 * currentPercent sits inside warningFillValue it shows the warning image.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageSlot : MonoBehaviour {
    public string head;

    /// <summary>
    /// The flags are checked in the order percent, current, total, and the first one set prints
    /// that single number plus trail. With none set the text is head, current, middle, targetSlot,
    /// trail, e.g. 50/100t with an empty head.
    /// </summary>
    public bool onlyShowPercent;
    public bool onlyShowTotal;
    public bool onlyShowCurrent;

    //进度条的文本
    public Text text;

    public string middle = "/";

    public string trail = "t";

    public string strFormat = "f0";

    //进度条的最大数值
    public float maxSlot;

    //目标，代表还需要达成的部分（100-50）
    public float targetSlot;

    //当前的进度条槽位数
    public float currentSlot;

    //当前的显示部分，会逐渐靠近targetSlot
    public Image currentImage;

    //当前的目标百分比部分
    public Image currentTargetImage;

    public Image targetMaxImage;

    public Image colorChangeImage;

    public Color normalColor;

    public Color warningColor;

    /// <summary>
    /// Starts at -1, below any clamped target, so the first Update always steps and redraws, even
    /// if Init was never called.
    /// </summary>
    public float currentPercent = -1;
    public float targetPercent;

    public Image targetPoleImage;
    public Image currentPoleImage;
    public Vector3 targetPoleStartLocalPosition;
    public Vector3 targetPoleEndLocalPosition;

    public Transform rotationPointer;

    public Vector3 targetRotationPointerStartRotation;
    public Vector3 targetRotationPointerEndRotation;

    public Image warningImage;
    public UITween warningTween;
    /// <summary>
    /// Inclusive range in the 0–1 units of currentPercent; while currentPercent is inside it,
    /// Update shows the warning image.
    /// </summary>
    public Vector2 warningFillValue;
    /// <summary>
    /// Counted down only while the warning shows and never reset, so warningTween.Show is tried
    /// only on the frame the count crosses zero.
    /// </summary>
    public float warningTimeLeft = 2;
    /// <summary>
    /// Step per second in the 0–1 percent units: at the default 100 and 60 frames a second, one
    /// step is about 1.67, enough to cross the whole bar in one frame.
    /// </summary>
    public float maxDelataSpeed = 100;

    //下方动画
    //油枪流动动画
    public UITween[] upFillTweening;

    //下方缩小动画
    public UITween[] downFillTweening;

    // Use this for initialization
    private void Start() {
    }

    // Update is called once per frame
    private void Update() {
        //显示警告高亮
        if (this.currentPercent >= warningFillValue.x && this.currentPercent <= warningFillValue.y) {
            ToggleWarning(true);
        }
        else {
            ToggleWarning(false);
        }

        //设置UI极极慢接近当前油量
        if (this.currentPercent != this.targetPercent) {
            bool isFalling = this.currentPercent > this.targetPercent;
            // MoveTowards never overshoots, so currentPercent lands exactly on targetPercent and
            // the else branch then stops the tweens.
            this.currentPercent = Mathf.MoveTowards(this.currentPercent, this.targetPercent,
              this.maxDelataSpeed * Time.deltaTime);
            FreshPercentInfo();
            // The direction of travel is taken before the step, which may reach the target in one
            // frame: falling plays the down tweens, rising plays the up tweens.
            if (isFalling) {
                ToggleFillTweening(this.downFillTweening, true);
            }
            else {
                ToggleFillTweening(this.upFillTweening, true);
            }
        }
        else {
            ToggleFillTweening(this.upFillTweening, false);
            ToggleFillTweening(this.downFillTweening, false);
        }
    }

    /// <summary>
    /// Starts each tween not already running, or hides each one that is, so calling this every
    /// frame restarts nothing mid-play.
    /// </summary>
    public void ToggleFillTweening(UITween[] targetTweenArray, bool tweenFlag) {
        if (tweenFlag) {
            for (int i = 0; i < targetTweenArray.Length; i++) {
                if (!targetTweenArray[i].isTweening) {
                    targetTweenArray[i].Show();
                }
            }
        }
        else {
            for (int i = 0; i < targetTweenArray.Length; i++) {
                if (targetTweenArray[i].isTweening) {
                    targetTweenArray[i].SetHide();
                }
            }
        }
    }

    /// <summary>
    /// Visibility is switched by scaling the image to one or zero, and the scale is written only
    /// when it differs.
    /// </summary>
    private void ToggleWarning(bool warnFlag) {
        if (warningImage == null) {
            return;
        }

        if (warnFlag) {
            if (warningImage.rectTransform.localScale != Vector3.one) {
                warningImage.rectTransform.localScale = Vector3.one;
            }

            if (warningTimeLeft > 0) {
                warningTimeLeft -= Time.deltaTime;
                if (warningTimeLeft <= 0 && warningTween != null && !warningTween.isTweening) {
                    warningTween.Show();
                }
            }
        }
        else {
            if (warningImage.rectTransform.localScale != Vector3.zero) {
                warningImage.rectTransform.localScale = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Resets the bar and snaps it to zero at once; target/max here and the ratio in FreshInfo both
    /// divide by maxSlot, so max must be nonzero.
    /// </summary>
    public void Init(float max, float target) {
        currentSlot = 0;
        maxSlot = max;
        targetSlot = target;

        if (targetMaxImage != null) {
            targetMaxImage.fillAmount = targetSlot / maxSlot;
        }

        if (currentPoleImage != null) {
            currentPoleImage.rectTransform.localPosition =
              Vector3.Lerp(targetPoleStartLocalPosition, targetPoleEndLocalPosition, targetSlot / maxSlot);
        }

        FreshInfo(0, true);
    }

    /// <summary>
    /// Updates the target side at once: targetPercent, the target fill and the target pole. The
    /// eased side follows in Update unless refreshImmediately snaps it now. E.g. max 200 and value
    /// 50 give 0.25, while 300 clamps to 1.
    /// </summary>
    public void FreshInfo(float currentValue, bool refreshImmediately = false) {
        //更新进度条的具体信息
        currentSlot = currentValue;

        targetPercent = Mathf.Clamp01(currentSlot / maxSlot);

        if (currentTargetImage != null) {
            currentTargetImage.fillAmount = targetPercent;
        }

        if (targetPoleImage != null) {
            targetPoleImage.rectTransform.localPosition =
              Vector3.Lerp(targetPoleStartLocalPosition, targetPoleEndLocalPosition, targetPercent);
        }

        if (refreshImmediately) {
            currentPercent = targetPercent;
            FreshPercentInfo();
        }
    }

    [ContextMenu("FreshPercentInfo")]
    private void FreshPercentInfo() {
       

        if(text != null) {
            if (onlyShowPercent) {
                text.text = (currentPercent * 100).ToString(strFormat) + trail;
            }
            else if(onlyShowCurrent) {
                text.text = currentSlot.ToString(strFormat) + trail;
            }
            else if (onlyShowTotal) {
                text.text = targetSlot.ToString(strFormat) + trail;
            }
            else {
                text.text = head + currentSlot.ToString(strFormat) + middle + targetSlot.ToString(strFormat) + trail;
            }
           
        }

        if (currentImage != null) {
            currentImage.fillAmount = currentPercent;
        }

        //同时改变指示针的度数
        if (currentPoleImage != null) {
            currentPoleImage.rectTransform.localPosition =
              Vector3.Lerp(targetPoleStartLocalPosition, targetPoleEndLocalPosition, currentPercent);
        }

        if (colorChangeImage != null) {
            colorChangeImage.color = Color.Lerp(normalColor, warningColor, currentPercent);
        }

        if (rotationPointer != null) {
            // Euler triples are lerped per axis and then turned into a rotation, so the pointer
            // follows the straight angle path between the two triples.
            rotationPointer.localRotation = Quaternion.Euler(Vector3.Lerp(this.targetRotationPointerStartRotation,
              this.targetRotationPointerEndRotation, this.currentPercent));
        }
    }
}
