/*
 * Holds game-wide state in static fields shared across scenes, plus static helpers for scene
 * loading, ads, rating and exiting. The win menu compares gameTime with winGold, winGilver and
 * winCopper to award 3, 2 or 1 stars. A scene controller must assign loadingPlayerPrefs before
 * InstantiateLoading is called.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;



public class GameData : MonoBehaviour
{
	public static bool isStop = false;
    public static bool isGameOver=false;
    public static bool isWin = false;
    public static bool isOnSound=true;
    public static bool isOnBgm=true;
    public static float soundValue=1.0f;
    public static float bgmValue=1.0f;
    
    public static bool isPC=true;
    public static float gameTime=30.0f;
    public static int winGold = 20;
    public static int winGilver = 10;
    public static int winCopper = 5;
    
    public static int currentLevel =1;
    public static int totalLevel =20;

    public static bool isDebugVersioin;
    
    public static bool isEnglisgVersion=true; 

    public static GameObject loadingPlayerPrefs;
	// Use this for initialization

	void Start () 
    {
    
	}
	// Update is called once per frame
	void Update () 
    {
	}

    //Reset GameState

    public static void Reset()
    {
        // Clears the end-of-game flags and restores normal time scale before a level is replayed.
        isGameOver = false;
        isStop = false;
        isWin = false;
        TimeManager.scale = 1;
    }

    //On and Off Sound
    public static void SetSound( bool isOn)
    {
        isOnSound = isOn;
    }


    /// <summary>
    /// Static coroutine, so a MonoBehaviour must run it with StartCoroutine; after the wait it
    /// loads the LoadLevelScene scene.
    /// </summary>
    public static IEnumerator WaitAndLoadLevel(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        UnityEngine.Application.LoadLevel("LoadLevelScene");

    }

    public static IEnumerator Wait(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        
    }
    
    
    public static void InstantiateLoading()
    {
        Instantiate(loadingPlayerPrefs);
    }

    public static void MoreGames()
    {
        MoreGameButton.OpenMoreGames(false, string.Empty);
    }

    public static void Rate()
    {
        RatemeButton.ShowGameRatePage();
    }

    public static void LoadChooseLevel()
    {
        Application.LoadLevel("ChooseLevel");
    }

    public static void LoadStartSurface()
    {
        Application.LoadLevel("StartSurface");
    }

    public static  void CheckExitGame()
    {
        // Finding the dialog by name keeps a second exit dialog from being created. The clone is
        // renamed because Instantiate would otherwise add a suffix that Find would not match.
        if (GameObject.Find("ExitGame") == null)
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
            (GameObject.Instantiate(Resources.Load("ExitGame")) as GameObject).name = "ExitGame";
        }

      
    }

}
