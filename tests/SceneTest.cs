using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty player and GameData's defaults. Objects are built under an
/// inactive root and activated once their fields are set, as a loading scene does.
/// </summary>
public abstract class SceneTest : IDisposable {
  private GameObject sceneRoot;

  /// <summary>The inactive root of the objects being built; a new one once it is activated.</summary>
  protected GameObject root {
    get {
      if (sceneRoot == null || sceneRoot.activeSelf) {
        sceneRoot = new GameObject("Scene");
        sceneRoot.SetActive(false);
      }
      return sceneRoot;
    }
  }

  protected SceneTest() {
    Host.Reset();
    PlayerPrefs.DeleteAll();
    SDKManager sdk = SDKManager.Instance();
    sdk.interstitialRequests = 0;
    sdk.interstitialsClosed = sdk.answersPaid = false;
    GameData.isStop = GameData.isGameOver = GameData.isWin = GameData.isDebugVersioin = false;
    GameData.isOnSound = GameData.isOnBgm = true;
    GameData.soundValue = GameData.bgmValue = 1;
    GameData.gameTime = 30;
    GameData.currentLevel = 1;
    GameData.totalLevel = 20;
    GameData.loadingPlayerPrefs = null;
  }

  public void Dispose() {
    Host.Reset();
  }

  /// <summary>A child of parent, or of the scene root.</summary>
  protected GameObject Make(string name, GameObject parent = null, params Type[] types) {
    var made = new GameObject(name, types);
    made.transform.SetParent((parent ?? root).transform, false);
    return made;
  }

  protected T Add<T>(string name, GameObject parent = null) where T : Component, new() {
    return Make(name, parent).AddComponent<T>();
  }

  /// <summary>What the scripts and the SDK stand-in print while act runs.</summary>
  protected static string Output(Action act) {
    TextWriter console = Console.Out, errors = Console.Error;
    var output = new StringWriter();
    Console.SetOut(output);
    Console.SetError(output);
    try {
      act();
    }
    finally {
      Console.SetOut(console);
      Console.SetError(errors);
    }
    return output.ToString();
  }

  /// <summary>The main camera with its music source.</summary>
  protected AudioSource MainCamera() {
    GameObject camera = Make("Main Camera");
    camera.tag = "MainCamera";
    camera.AddComponent<Camera>();
    return camera.AddComponent<AudioSource>();
  }

  /// <summary>Press at the screen centre, hold for seconds while moving by dx world units, release.</summary>
  protected static void Drag(float dx, float seconds) {
    Host.mousePosition = new Vector3(480, 320, 0);
    Host.mouseHeld = true;
    Host.Frame();
    Host.mousePosition = new Vector3(480 + dx * 64, 320, 0);
    Host.Run(seconds - 0.02f);
    Host.mouseHeld = false;
    Host.Frame();
    Host.Run(0.3f);
  }

  /// <summary>A loading-widget prefab: a dot animator and a stripe at x 0.</summary>
  protected static GameObject LoadingPrefab() {
    GameObject prefab = Host.Prefab("LoadingWidget");
    LoadingWidgetControl control = prefab.AddComponent<LoadingWidgetControl>();
    control.animation1 = prefab.AddComponent<tk2dSpriteAnimator>();
    var stripe = new GameObject("Stripe");
    stripe.transform.SetParent(prefab.transform, false);
    control.LoadingStripe = stripe.AddComponent<tk2dSprite>();
    return prefab;
  }
}
