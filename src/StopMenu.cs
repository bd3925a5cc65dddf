/*
 * A pause menu that pops in scaled up from zero and hides by collapsing and deactivating itself.
 * The pause toggle drives it, and GameData.isStop follows. Showing also requests an interstitial
 * house ad, and the scale tween ignores the time scale. The back and choose buttons are wired only
 * while the menu is enabled, while continue, retry and the toggle are wired once in Start.
 */
using UnityEngine;

public class StopMenu : MonoBehaviour
{
    public tk2dUIItem continueButton;
    public tk2dUIItem chooseButton;
    public tk2dUIItem retryButton;
    public tk2dUIItem backButton;
    public tk2dSprite textSprite;
    public tk2dUIToggleButton stopButton;

    void OnEnable()
    {
        backButton.OnClick += GameData.LoadStartSurface;
        chooseButton.OnClick += GameData.LoadChooseLevel;
    }

    void OnDisable()
    {
        backButton.OnClick -= GameData.LoadStartSurface;
        chooseButton.OnClick -= GameData.LoadChooseLevel;
    }

    // Use this for initialization
    void Start()
    {
        continueButton.OnClick += ContinueGame;
        retryButton.OnClick += OnReset;
        // The pause toggle turned off shows the menu; turned on, as ContinueGame does, hides it.
        stopButton.OnToggle += toggle => { if (toggle.IsOn) Hide(); else Show(); };
        transform.localScale = new Vector3(0, 0, 1);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnReset()
    {
        GameData.Reset();
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void Show()
    {
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        gameObject.SetActive(true);
        transform.localScale = new Vector3(0, 0, 1);
        GameData.isStop = true;
        iTween.ScaleTo(gameObject, iTween.Hash("name", "stopmenu", "time", 0.3, "x", 1, "y", 1, "EaseType", "easeOutBack", "ignoretimescale", true));
    }

    void ContinueGame()
    {
        stopButton.IsOn = true;
    }

    public void Hide()
    {
        // Stopping the named show tween keeps it from scaling the menu back up after hiding.
        iTween.StopByName("stopmenu");
        transform.localScale = new Vector3(0, 0, 1);
        GameData.isStop = false;
        gameObject.SetActive(false);
    }
}
