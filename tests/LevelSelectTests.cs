/*
 * Covers the level-select flow. It tests the ChooseLevelControl page pager with its dots, back
 * button and Escape prompt, and LevelButtonControl's locks, digits and stars read from saved
 * grades, along with its click-to-load path. It also tests changeScene's progress text and
 * deferred load. Pages are turned with SceneTest.Drag, and scene loads are observed through
 * Host.RegisterScene and Application.loadedLevelName.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests : SceneTest {
  private AudioSource music;
  private ChooseLevelControl pager;
  private tk2dUIItem back;

  /// <summary>The ChooseLevel scene: two pages 3.5 apart under the pages parent, a dot each.</summary>
  private void BuildPager() {
    music = MainCamera();
    GameObject pages = Make("Pages");
    pager = Add<ChooseLevelControl>("ChooseLevel");
    pager.pagesParent = pages;
    pager.pages = new[] { Make("Page0", pages), Make("Page1", pages) };
    pager.pages[1].transform.localPosition = new Vector3(3.5f, 0, 0);
    pager.dots = new[] { Add<tk2dSprite>("Dot0"), Add<tk2dSprite>("Dot1") };
    back = pager.b_Goback = Add<tk2dUIItem>("Back");
    pager.loadingPlayerPrefs = LoadingPrefab();
    root.SetActive(true);
    Host.Frame();
  }

  /// <summary>
  /// GetSpriteIdByName adds a name it has not seen, so the comparison works before any dot is lit.
  /// The result is -1 when no dot shows "LightDot".
  /// </summary>
  private int LitPage() {
    return System.Array.FindIndex(pager.dots, dot => dot.spriteId == dot.GetSpriteIdByName("LightDot"));
  }

  [Fact]
  public void FlickTurnsThePageAndLightsItsDot() {
    // With music off, the camera's source is muted but still takes bgmValue as its volume. The
    // pager also hands its loading prefab to GameData.
    GameData.isOnBgm = false;
    GameData.bgmValue = 0.5f;
    BuildPager();
    Assert.Same(pager.loadingPlayerPrefs, GameData.loadingPlayerPrefs);
    Assert.True(music.mute);
    Assert.Equal(0.5f, music.volume);

    // Moving 1 unit left in 0.1 seconds is a flick. It slides the pages parent by one page spacing
    // (-3.5) and lights dot 1. A second flick on the last page leaves it at -3.5.
    Drag(-1, 0.1f);

    Assert.Equal(-3.5f, pager.pagesParent.transform.position.x, 3);
    Assert.Equal(1, LitPage());
    Drag(-1, 0.1f);
    Assert.Equal(-3.5f, pager.pagesParent.transform.position.x, 3);
  }

  [Fact]
  public void SlowDragSnapsBackAndFlickStopsAtTheFirstPage() {
    BuildPager();
    // The same distance over 2 seconds snaps back to page 0. A right flick on the first page stays
    // at 0, with dot 0 lit.
    Drag(-1, 2);
    Assert.Equal(0, pager.pagesParent.transform.position.x, 3);

    Drag(1, 0.1f);
    Assert.Equal(0, pager.pagesParent.transform.position.x, 3);
    Assert.Equal(0, LitPage());
  }

  [Fact]
  public void BackLoadsStartSurfaceAndEscapeOpensOneExitPrompt() {
    Host.RegisterResource("ExitGame", Host.Prefab("ExitPrompt"));
    BuildPager();

    // Two Escape releases still leave only one "ExitGame" prompt and make one interstitial
    // request.
    Host.ReleaseKey(KeyCode.Escape);
    Host.Frame();
    Host.ReleaseKey(KeyCode.Escape);
    Host.Frame();
    Assert.Single(System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == "ExitGame"));
    Assert.Equal(1, SDKManager.Instance().interstitialRequests);

    back.Click();
    Host.Frame();
    Assert.Equal("StartSurface", Application.loadedLevelName);
  }

  /// <summary>
  /// The level number appears only in the object's name. The six sprites are children of the
  /// button.
  /// </summary>
  private LevelButtonControl LevelButton(int level) {
    GameObject button = Make("Button_" + level);
    LevelButtonControl control = button.AddComponent<LevelButtonControl>();
    control.button = button.AddComponent<tk2dUIItem>();
    control.lockLevel = Add<tk2dSprite>("Lock", button);
    control.one = Add<tk2dSprite>("One", button);
    control.ten = Add<tk2dSprite>("Ten", button);
    control.star1 = Add<tk2dSprite>("Star1", button);
    control.star2 = Add<tk2dSprite>("Star2", button);
    control.star3 = Add<tk2dSprite>("Star3", button);
    return control;
  }

  /// <summary>
  /// Open means the button is enabled, the lock is hidden and the units digit is shown.
  /// </summary>
  private static bool IsOpen(LevelButtonControl control) {
    return control.button.enabled && !control.lockLevel.enabled && control.one.enabled;
  }

  /// <summary>
  /// Returns whichever listed sprite name matches the sprite's id, or null if none does.
  /// </summary>
  private static string Sprite(tk2dSprite sprite) {
    foreach (string name in new[] { "DarkStar", "LightStar", "Num1", "Num2" }) {
      if (sprite.GetSpriteIdByName(name) == sprite.spriteId) return name;
    }
    return null;
  }

  [Fact]
  public void ClickOnAnOpenLevelShowsLoadingAndLoadsItTwoSecondsLater() {
    GameData.loadingPlayerPrefs = LoadingPrefab();
    bool loaded = false;
    Host.RegisterScene("LoadLevelScene", () => loaded = true);
    LevelButtonControl first = LevelButton(1), second = LevelButton(2);
    root.SetActive(true);
    // With nothing saved, level 1 is open and level 2 is locked. Clicking the locked button shows
    // no loading widget. The open one sets currentLevel to 1, shows the widget, and loads
    // LoadLevelScene between 1.9 and 2.1 seconds later, destroying the button.
    Assert.True(IsOpen(first));
    Assert.False(IsOpen(second));
    Assert.False(LevelButtonControl.isUnLock(2));

    second.button.Click();
    Assert.Null(GameObject.Find("LoadingWidget(Clone)"));
    GameData.currentLevel = 5;
    first.button.Click();
    Assert.Equal(1, GameData.currentLevel);
    Assert.NotNull(GameObject.Find("LoadingWidget(Clone)"));
    Host.Run(1.9f);
    Assert.False(loaded);
    Host.Run(0.2f);
    Assert.True(loaded && first == null);
  }

  [Fact]
  public void StarsAndUnlockFollowTheSavedGrade() {
    // Saving grade 2 for level 1 lights two stars and unlocks level 2, but not level 3. Level 12
    // sets its units digit to Num2 and its tens digit to Num1, and the tens sprite stays hidden
    // while the level is locked.
    PlayerPrefs.SetInt("Level1", 2);
    LevelButtonControl first = LevelButton(1), second = LevelButton(2), third = LevelButton(3), twelfth = LevelButton(12);
    root.SetActive(true);

    Assert.Equal(new[] { "LightStar", "LightStar", "DarkStar" }, new[] { Sprite(first.star1), Sprite(first.star2), Sprite(first.star3) });
    Assert.True(IsOpen(second));
    Assert.True(LevelButtonControl.isUnLock(2));
    Assert.Equal("DarkStar", Sprite(second.star1));
    Assert.False(IsOpen(third));
    Assert.Equal("Num2", Sprite(twelfth.one));
    Assert.Equal("Num1", Sprite(twelfth.ten));
    Assert.False(twelfth.ten.enabled);
  }

  [Fact]
  public void DebugBuildsOpenEveryLevelAndReadDebugGrades() {
    // In a debug build every level opens, the tens digit shows, and grades are read from the
    // "DebugLevel" keys.
    GameData.isDebugVersioin = true;
    PlayerPrefs.SetInt("DebugLevel3", 3);
    LevelButtonControl third = LevelButton(3), twelfth = LevelButton(12);
    root.SetActive(true);

    Assert.True(IsOpen(third) && IsOpen(twelfth));
    Assert.True(twelfth.ten.enabled);
    Assert.Equal("LightStar", Sprite(third.star3));
  }

  [Fact]
  public void LoadingSceneLoadsTheChosenSceneAndShowsProgress() {
    bool built = false;
    Host.RegisterScene("Level4", () => built = true);
    // The static scene name is set before the loader starts. The first frame shows "0" without
    // building the scene, and the second frame loads it.
    changeScene.changeSceneName = "Level4";
    changeScene loader = Add<changeScene>("Loader");
    loader.text = Add<tk2dTextMesh>("Progress");
    root.SetActive(true);

    Host.Frame();
    Assert.Equal("0", loader.text.text);
    Assert.False(built);
    Host.Frame();
    Assert.True(built);
    Assert.Equal("Level4", Application.loadedLevelName);
  }
}
