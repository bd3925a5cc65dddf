/*
 * Drives the level-complete screen. Start hides the buttons, shows an interstitial ad and awards 0
 * to 3 stars from the remaining GameData.gameTime, popping them in one by one with a rising star
 * sound, then stores the best grade. After the last star, ShowRateMe hands off to the rating
 * handler, whose callback reveals the buttons and plays the win sound. The buttons lead to level
 * select, the start scene, a replay of this scene or the next level.
 */
using UnityEngine;
using DG.Tweening;

using UnityEngine.Events;
public class GameWinMenu : MonoBehaviour
{
    public GameObject s1, s2, s3;
	public tk2dUIItem nextButton;
	public tk2dUIItem backButton;
	public tk2dUIItem resetButton;
	public tk2dUIItem chooseButton;
    public float showtime;
    public AudioSource starSound;
    public AudioSource winSound;
    public GameObject loadingPlayerPrefs;
    
    void OnEnable()
    {
        chooseButton.OnClick += GameData.LoadChooseLevel;
        backButton.OnClick += GameData.LoadStartSurface;
    }

    void OnDisable()
    {
        chooseButton.OnClick -= GameData.LoadChooseLevel;
        backButton.OnClick -= GameData.LoadStartSurface;
    }

    void LoadChooseLevel()
    {
        Application.LoadLevel("ChooseLevel");
    }

    void LoadStartSuiface()
    {
        Application.LoadLevel("StartSurface");
    }

    /// <summary>
    /// The grade uses the same thresholds as the star animation; with the defaults 20, 10 and 5, a
    /// gameTime of 12 gives grade 2.
    /// </summary>
    void SaveGrade()
    {
        int grade = 0;
        if (GameData.gameTime >= GameData.winGold)
        {
            grade = 3;

        }
        else
            if (GameData.gameTime >= GameData.winGilver)
            {
                grade = 2;
            }
            else
                if (GameData.gameTime >= GameData.winCopper)
                {
                    grade = 1;
                }
                else
                    grade = 0;
        

        // Only a better grade overwrites the stored one, and the -1 default lets even grade 0 be
        // saved on the first finish. Debug builds use separate DebugLevel keys so real progress is
        // left alone.
        if (GameData.isDebugVersioin)
        {
            if (grade > PlayerPrefs.GetInt("DebugLevel" + GameData.currentLevel, -1))
                PlayerPrefs.SetInt("DebugLevel" + GameData.currentLevel, grade);
        }
        else
        {
            if (grade > PlayerPrefs.GetInt("Level" + GameData.currentLevel, -1))
                PlayerPrefs.SetInt("Level" + GameData.currentLevel, grade);
            
        }
    }

	void Start () 
	{
        GameData.loadingPlayerPrefs = loadingPlayerPrefs;
        UITween.SetTweenHide("winOverButton");
      
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
		// These two handlers are attached here rather than in OnEnable, so OnDisable does not
		// remove them.
		resetButton.OnClick += OnReset;
		nextButton.OnClick += OnNextLevel;
        // Stars start at zero scale so the tweens below can pop them in.
        this.s1.transform.localScale = new Vector3(0, 0, 1);
        this.s2.transform.localScale = new Vector3(0, 0, 1);
        this.s3.transform.localScale = new Vector3(0, 0, 1);

        // Each star scales up after 0.8, 1.6 or 2.4 seconds, with its sound call at the same
        // moment. Both ignore time scale, so they still run while the game is paused. showtime
        // equals the last star's delay, so three stars give 2.4 and the rating step follows the
        // final star.
        if (GameData.gameTime >= GameData.winGold)
        {
            showtime = 2.4f;
            iTween.ScaleTo(this.s1.gameObject, iTween.Hash("ignoretimescale", true, "delay", 0.8, "time", 0.2, "x", 1, "y", 1, "EaseType", "easeOutBack"));
            iTween.ScaleTo(this.s2.gameObject, iTween.Hash("ignoretimescale", true, "delay", 1.6, "time", 0.2, "x", 1, "y", 1, "EaseType", "easeOutBack"));
            iTween.ScaleTo(this.s3.gameObject, iTween.Hash("ignoretimescale", true, "delay", 2.4, "time", 0.2, "x", 1, "y", 1, "EaseType", "easeOutBack"));

            DOVirtual.DelayedCall(0.8f, Play1, true);
            DOVirtual.DelayedCall(1.6f, Play2, true);
            DOVirtual.DelayedCall(2.4f, Play3, true);
        }
        else
            if (GameData.gameTime >= GameData.winGilver)
            {
                showtime = 1.6f;
                iTween.ScaleTo(this.s1.gameObject, iTween.Hash("ignoretimescale", true, "delay", 0.8, "time", 0.2, "x", 1, "y", 1, "EaseType", "easeOutBack"));
                iTween.ScaleTo(this.s2.gameObject, iTween.Hash("ignoretimescale", true, "delay", 1.6, "time", 0.2, "x", 1, "y", 1, "EaseType", "easeOutBack"));
                DOVirtual.DelayedCall(0.8f, Play1, true);
                DOVirtual.DelayedCall(1.6f, Play2, true);
            }
            else
                if (GameData.gameTime >= GameData.winCopper)
                {
                    showtime =0.8f;
                    iTween.ScaleTo(this.s1.gameObject, iTween.Hash("ignoretimescale", true, "delay", 0.8, "time", 0.2, "x", 1, "y", 1, "EaseType", "easeOutBack"));
                    DOVirtual.DelayedCall(0.8f, Play1, true);
                }
                else
                    showtime = 0f;
                
       
        Debug.Log("Start Win : " + showtime+" --> "+Time.time);
        // With no stars, showtime is 0 and the rating step is scheduled at once.
        DOVirtual.DelayedCall(showtime, ShowRateMe, true);
        SaveGrade();
	}


    public void ShowRateMe()
    {
        Debug.Log("ShowRate ;" + Time.time);

       // The buttons appear only when the rating handler invokes this callback.
       RatemeLevelHandler.GetInstance().CompleteLevel(GameData.currentLevel.ToString(), ()=>
       {
           ShowButton();
       });
    }

    public void ShowButton()
    {
        Debug.Log("ShowButton ;" + Time.time);
        UITween.ShowTween("winOverButton");
        if (GameData.isOnBgm)
        {
            // The win sound follows the music on/off and volume settings, not the sound-effect
            // settings.
            winSound.volume = GameData.bgmValue;
            winSound.Play();
        }
        
    }

	/// <summary>
	/// Past the last level this returns to level select. Otherwise it shows the loading object and
	/// loads LoadLevelScene one second later.
	/// </summary>
	public void OnNextLevel()
	{
        GameData.currentLevel++;
        if (GameData.currentLevel > GameData.totalLevel)
        {
            GameData.LoadChooseLevel();
            return;
        }
        GameData.InstantiateLoading();
        StartCoroutine(GameData.WaitAndLoadLevel(1));
        
	}

    public void Play1()
    {
        if (GameData.isOnSound)
        {
            starSound.pitch = 1;
            starSound.volume = GameData.soundValue;
            // Stopping first restarts the clip for each star. Pitch rises from 1 to 1.2 to 1.6
            // across Play1 to Play3.
            starSound.Stop();
            starSound.Play();
        }
       
    }

    public void Play2()
    {
        if (GameData.isOnSound)
        {
            starSound.pitch = 1.2f;
            starSound.volume = GameData.soundValue;
            starSound.Stop();
            starSound.Play();
        }
    }

    public void Play3()
    {
        if (GameData.isOnSound)
        {
            starSound.pitch = 1.6f;
            starSound.volume = GameData.soundValue;
            starSound.Stop();
            starSound.Play();
        }
    }  

    void OnReset()
    {
		// Resets the shared flags and time scale, then reloads the current scene to replay the
		// level.
		GameData.Reset();
        
		Application.LoadLevel(UnityEngine.Application.loadedLevelName);
    }

	// Update is called once per frame
	void Update () 
	{
	
	}

}
