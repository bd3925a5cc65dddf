// The host's part of one play-through, as the engine and the scenes would do it: it registers the
// scenes and prefabs, builds the objects a scene holds, sets their fields, activates them and runs
// frames, printing what the scripts do.
using System;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Root of the scene that NewScene built last. Child calls that name it attach there, and the
    /// ChooseLevel builder replaces it when that scene loads.
    /// </summary>
    private static GameObject scene;
    /// <summary>
    /// Filled by BuildChooseLevel when the ChooseLevel scene loads. It stays null until then, so
    /// reading it earlier throws.
    /// </summary>
    private static LevelButtonControl[] levels;

    public static void Main()
    {
        // Built as an asset, so it takes no part in frames and outlives the scene load below. The
        // win menu and the level pager both get it as loadingPlayerPrefs.
        GameObject loading = Host.Prefab("LoadingWidget");
        LoadingWidgetControl widget = loading.AddComponent<LoadingWidgetControl>();
        widget.animation1 = loading.AddComponent<tk2dSpriteAnimator>();
        widget.LoadingStripe = Child<tk2dSprite>("Stripe", loading);
        // A builder runs only when a frame performs a load of that scene name, not when it is
        // registered.
        Host.RegisterScene("ChooseLevel", () => BuildChooseLevel(loading));
        Host.RegisterScene("LoadLevelScene", () => Console.WriteLine("LoadLevelScene loaded for level " + GameData.currentLevel));

        Console.WriteLine("Win screen of level 1 with 25 s left");
        GameData.gameTime = 25;
        // NewScene leaves the root inactive, so no script under it starts until every field below
        // is set and the scene is activated.
        GameWinMenu win = Child<GameWinMenu>("WinMenu", NewScene());
        win.s1 = Child<Transform>("Star1", scene).gameObject;
        win.s2 = Child<Transform>("Star2", scene).gameObject;
        win.s3 = Child<Transform>("Star3", scene).gameObject;
        win.nextButton = Child<tk2dUIItem>("Next", scene);
        win.resetButton = Child<tk2dUIItem>("Reset", scene);
        win.chooseButton = Child<tk2dUIItem>("Choose", scene);
        win.backButton = Child<tk2dUIItem>("Back", scene);
        // The UITween name lets a show or hide call for winOverButton reach this button. Grown
        // later reads whether it was scaled back to full size.
        win.chooseButton.gameObject.AddComponent<UITween>().tweenName = "winOverButton";
        win.starSound = Child<AudioSource>("StarSound", scene);
        win.winSound = Child<AudioSource>("WinSound", scene);
        win.loadingPlayerPrefs = loading;
        scene.SetActive(true);
        // 150 frames at the default 0.02 s each give 3 s of game time while Time.timeScale stays
        // 1.
        for (int frame = 0; frame < 150; frame++)
        {
            Host.Frame();
            // A star sound is printed only when its pitch differs from the last one printed, so
            // each new pitch shows once.
            if (win.starSound.isPlaying && win.starSound.pitch != lastPitch) Console.WriteLine("  star sound at " + Time.time.ToString("F2") + " s, pitch " + (lastPitch = win.starSound.pitch));
        }
        // The default of -1 tells a grade that was never saved apart from a saved 0.
        Console.WriteLine("  stars grown: " + Grown(win.s1) + " " + Grown(win.s2) + " " + Grown(win.s3) + ", saved grade Level1 = " + PlayerPrefs.GetInt("Level1", -1));
        Console.WriteLine("  rate prompt closed: Choose button shown " + Grown(win.chooseButton.gameObject) + ", win jingle playing " + win.winSound.isPlaying);

        Console.WriteLine("Choose");
        // A requested scene load happens on the next frame, where the ChooseLevel builder runs and
        // fills levels.
        win.chooseButton.Click();
        Host.Frame();
        Console.WriteLine("  scene " + Application.loadedLevelName);
        foreach (LevelButtonControl level in levels)
        {
            Console.WriteLine("  " + level.name + ": " + (level.button.enabled ? "open" : "locked") + ", stars " + Lit(level.star1) + Lit(level.star2) + Lit(level.star3));
        }

        Console.WriteLine("Click on level 2");
        // Index 1 is Button_2.
        levels[1].button.Click();
        Console.WriteLine("  current level " + GameData.currentLevel + ", loading widget shown: " + (GameObject.Find("LoadingWidget(Clone)") != null));
        // Runs about 105 frames of 0.02 s, so delayed calls and a scene load requested by the
        // click can take place.
        Host.Run(2.1f);
    }

    /// <summary>
    /// Starts at 0, while an AudioSource's pitch starts at 1, so the first playing star sound is
    /// always printed.
    /// </summary>
    private static float lastPitch;

    private static GameObject NewScene()
    {
        scene = new GameObject("Scene");
        scene.SetActive(false);
        return scene;
    }

    /// <summary>
    /// Every new GameObject already has a Transform, so GetComponent finds it; any other T is
    /// added. SetParent with false keeps the child's local position, rotation and scale.
    /// </summary>
    private static T Child<T>(string name, GameObject parent) where T : Component, new()
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child.GetComponent<T>() ?? child.AddComponent<T>();
    }

    /// <summary>
    /// Host runs this when ChooseLevel loads, after the previous scene's objects are destroyed. The
    /// camera is tagged MainCamera so Camera.main finds it, and three level buttons sit on the one
    /// page.
    /// </summary>
    private static void BuildChooseLevel(GameObject loading)
    {
        Transform camera = Child<Transform>("Main Camera", NewScene());
        camera.gameObject.tag = "MainCamera";
        camera.gameObject.AddComponent<Camera>();
        camera.gameObject.AddComponent<AudioSource>();
        ChooseLevelControl pager = Child<ChooseLevelControl>("ChooseLevel", scene);
        pager.pagesParent = Child<Transform>("Pages", scene).gameObject;
        pager.pages = new[] { Child<Transform>("Page0", pager.pagesParent).gameObject };
        pager.dots = new[] { Child<tk2dSprite>("Dot0", scene) };
        pager.b_Goback = Child<tk2dUIItem>("Back", scene);
        pager.loadingPlayerPrefs = loading;
        levels = new LevelButtonControl[3];
        for (int i = 0; i < levels.Length; i++)
        {
            // The names run Button_1 to Button_3.
            LevelButtonControl level = levels[i] = Child<LevelButtonControl>("Button_" + (i + 1), pager.pages[0]);
            level.button = level.gameObject.AddComponent<tk2dUIItem>();
            level.lockLevel = Child<tk2dSprite>("Lock", level.gameObject);
            level.one = Child<tk2dSprite>("One", level.gameObject);
            level.ten = Child<tk2dSprite>("Ten", level.gameObject);
            level.star1 = Child<tk2dSprite>("Star1", level.gameObject);
            level.star2 = Child<tk2dSprite>("Star2", level.gameObject);
            level.star3 = Child<tk2dSprite>("Star3", level.gameObject);
        }
        // Activated only after every field is set, so the scripts start with complete references
        // on the next frame.
        scene.SetActive(true);
    }

    /// <summary>
    /// Vector3 equality is approximate, so a scale within 1e-5 of one counts as grown.
    /// </summary>
    private static bool Grown(GameObject target) { return target.transform.localScale == Vector3.one; }

    /// <summary>
    /// A star counts as lit when its sprite id matches the one named LightStar.
    /// </summary>
    private static string Lit(tk2dSprite star) { return star.spriteId == star.GetSpriteIdByName("LightStar") ? "*" : "."; }
}
