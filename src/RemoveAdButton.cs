/*
 * A purchase button for removing ads. Releasing the pointer asks the SDK manager to bill the item.
 * A successful purchase records a PlayerPrefs flag, stops interstitial ads and rechecks every
 * RemoveAdButton in the scene. Once the flag is 1, a button with a Button component is disabled
 * and one without it is destroyed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RemoveAdButton : SDKComponent, IPointerUpHandler
{
    private Button targetButton;//button组件
    private string removeAdId = "8removead_1.99";//广告移除ID

    void Start()
    {
        CheckButtonState ();
    }

    //检查button状态
    private void CheckButtonState()
    {
        Debug.Log (this.gameObject.name + " check Button Sate ");
        targetButton = this.gameObject.GetComponent<Button> ();
        if (PlayerPrefs.GetInt (this.removeAdPlayerPrefsKey, 0) == 1) {
            if (targetButton != null) {
                targetButton.enabled = false;
            } else {
                Destroy (this.gameObject);
            }
        }
    }

    public string removeAdPlayerPrefsKey {
        get {
            // The key joins the class name with the item id, so all instances share one flag.
            return typeof(RemoveAdButton).ToString () + removeAdId;
        }
    }

    #region 按钮事件

    public void OnPointerUp (PointerEventData eventData)
    {
        OnButtonClick ();
    }

    public void OnButtonClick()
    {
        // Checks this behaviour's enabled state, not the Button component, which CheckButtonState
        // turns off.
        if (this.enabled) {
            SDKManager.Instance().BillItem(this, removeAdId);
        }
    }

    public override void BuySucceeded()
    {
        PlayerPrefs.SetInt (this.removeAdPlayerPrefsKey, 1);
        SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        CheckAllRemoveAdButtonState ();
    }

    public void CheckAllRemoveAdButtonState()
    {
        Debug.Log ("CheckAllRemoveAdButtonState");
        RemoveAdButton[] allButtons = FindObjectsOfType<RemoveAdButton> ();
        for (int i = 0; i < allButtons.Length; i++) {
            allButtons [i].CheckButtonState ();
        }
    }

    #endregion
}
