/*
 * Covers the menu screens. It tests StopMenu's pause, continue, retry, choose and back, with
 * physicStop in the scene, then the settings toggles, the help pager, the start-surface box, the
 * first-start overlay, remove-ads billing and the SDK links. Results are read from GameData
 * statics, PlayerPrefs, TimeManager.scale, SDKManager counters and Application.loadedLevelName. A
 * LoadingWidgetControl stripe, which moves only while time runs, shows whether time is stopped.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : SceneTest {
  private StopMenu menu;
  private Transform stripe;

  /// <summary>A level: the pause toggle (on), its menu, physicStop and a stripe moving with game time.</summary>
  private void BuildLevel() {
    menu = Add<StopMenu>("StopMenu");
    menu.continueButton = Add<tk2dUIItem>("Continue", menu.gameObject);
    menu.chooseButton = Add<tk2dUIItem>("Choose", menu.gameObject);
    menu.retryButton = Add<tk2dUIItem>("Retry", menu.gameObject);
    menu.backButton = Add<tk2dUIItem>("Back", menu.gameObject);
    menu.stopButton = Add<tk2dUIToggleButton>("Pause");
    // The toggle starts on, so the first click switches it off, which is the click that pauses.
    menu.stopButton.IsOn = true;
    Add<physicStop>("Physics");
    LoadingWidgetControl mover = Add<LoadingWidgetControl>("Mover");
    mover.LoadingStripe = Add<tk2dSprite>("Stripe", mover.gameObject);
    stripe = mover.LoadingStripe.transform;
    root.SetActive(true);
  }

  [Fact]
  public void PauseToggleStopsTimeAndContinueRunsIt() {
    BuildLevel();
    Host.Frame();
    // Pausing sets isStop and a time scale of 0, scales the menu to 1, freezes the stripe and
    // requests one interstitial.
    menu.stopButton.Click();
    Host.Run(0.4f);
    float x = stripe.localPosition.x;
    Host.Run(0.4f);
    Assert.True(GameData.isStop);
    Assert.Equal(0, TimeManager.scale);
    Assert.Equal(new Vector3(1, 1, 1), menu.transform.localScale);
    Assert.Equal(x, stripe.localPosition.x);
    Assert.Equal(1, SDKManager.Instance().interstitialRequests);

    // Continue shrinks the menu to scale 0 and deactivates it within 0.2 seconds, clears isStop
    // and restores a time scale of 1.
    menu.continueButton.Click();
    Host.Run(0.2f);
    Assert.False(menu.gameObject.activeSelf);
    Assert.Equal(0, menu.transform.localScale.x);
    Assert.False(GameData.isStop);
    Assert.Equal(1, TimeManager.scale);
    Assert.True(stripe.localPosition.x > x);
  }

  [Fact]
  public void PauseAfterTheWinLeavesTimeRunning() {
    // After a win, pausing still sets isStop but keeps the time scale at 1.
    GameData.isWin = true;
    BuildLevel();
    Host.Frame();
    menu.stopButton.Click();
    Host.Run(0.1f);
    Assert.True(GameData.isStop);
    Assert.Equal(1, TimeManager.scale);
  }

  [Fact]
  public void PauseMenuRetryReloadsAndChooseAndBackLeave() {
    // The scene builder reassigns menu on each load of Level2. Retry therefore destroys the paused
    // menu, rebuilds the level with isStop cleared, and restores a time scale of 1.
    Host.RegisterScene("Level2", BuildLevel);
    Application.LoadLevel("Level2");
    Host.Run(0.04f);
    menu.stopButton.Click();
    Host.Frame();
    StopMenu paused = menu;
    menu.retryButton.Click();
    Host.Run(0.04f);
    Assert.True(paused == null && !GameData.isStop);
    Assert.Equal(1, TimeManager.scale);

    // Loading ChooseLevel builds nothing, so BuildLevel is called by hand before the back button
    // is tested.
    menu.stopButton.Click();
    menu.chooseButton.Click();
    Host.Frame();
    Assert.Equal("ChooseLevel", Application.loadedLevelName);
    BuildLevel();
    Host.Frame();
    menu.stopButton.Click();
    menu.backButton.Click();
    Host.Frame();
    Assert.Equal("StartSurface", Application.loadedLevelName);
  }

  [Fact]
  public void SettingsTogglesFollowAndSaveGameData() {
    GameData.bgmValue = 0.3f;
    AudioSource music = MainCamera();
    SettingControl settings = Add<SettingControl>("Settings");
    settings.soundToggle = Add<tk2dUIToggleButton>("Sound");
    settings.musicToggle = Add<tk2dUIToggleButton>("Music");
    settings.soundToggle.OnToggle += settings.ToggleSoundState;
    settings.musicToggle.OnToggle += settings.ToggleMusicState;
    root.SetActive(true);
    Host.Frame();
    Assert.Equal(1, music.volume);

    // The test subscribes the toggles itself. A sound click clears isOnSound and saves 0 under
    // "SoundValue". A music click clears isOnBgm, mutes the camera's source and saves 0 under
    // "BgmValue".
    settings.soundToggle.Click();
    Assert.False(GameData.isOnSound);
    Assert.Equal(0, PlayerPrefs.GetInt("SoundValue", -1));
    settings.musicToggle.Click();
    Assert.False(GameData.isOnBgm);
    Assert.True(music.mute);
    Assert.Equal(0, PlayerPrefs.GetInt("BgmValue", -1));

    settings.OnBack();
    Host.Frame();
    Assert.Equal("StartSurface", Application.loadedLevelName);
  }

  [Fact]
  public void HelpPagerStopsAtTheLastPageBackAndEscape() {
    Host.RegisterResource("ExitGame", Host.Prefab("ExitPrompt"));
    MainCamera();
    HelpControl help = Add<HelpControl>("Help");
    help.pagesParent = Make("Pages");
    help.helpPages = new GameObject[3];
    help.dots = new tk2dSprite[3];
    for (int i = 0; i < 3; i++) {
      help.helpPages[i] = Make("Page" + i, help.pagesParent);
      help.helpPages[i].transform.localPosition = new Vector3(3.5f * i, 0, 0);
      help.dots[i] = Add<tk2dSprite>("Dot" + i);
    }
    help.b_Goback = Add<tk2dUIItem>("Back");
    root.SetActive(true);

    // Three flicks across three pages spaced 3.5 apart stop at the last page, at -7, and light dot
    // 2.
    for (int flick = 0; flick < 3; flick++) Drag(-1, 0.1f);
    Assert.Equal(-7, help.pagesParent.transform.position.x, 3);
    Assert.Equal(help.dots[2].GetSpriteIdByName("LightDot"), help.dots[2].spriteId);

    Host.ReleaseKey(KeyCode.Escape);
    Host.Frame();
    Assert.NotNull(GameObject.Find("ExitGame"));
    help.b_Goback.Click();
    Host.Frame();
    Assert.Equal("StartSurface", Application.loadedLevelName);
  }

  [Fact]
  public void StartSurfaceBoxOpensAndRevealsTextAndPicture() {
    // After the first frame, the picture and text are scaled to 0 and the idle animation has
    // stopped.
    StartSurfaceButtonControl box = Add<StartSurfaceButtonControl>("Box");
    box.animator = box.gameObject.AddComponent<tk2dSpriteAnimator>();
    box.t_Pic = Add<tk2dSprite>("Picture");
    box.t_txt = Add<tk2dSprite>("Text");
    box.t_txt.transform.position = new Vector3(0, 1, 0);
    root.SetActive(true);
    box.animator.Play("Idle");
    Host.Frame();
    Assert.Equal(Vector3.zero, box.t_Pic.transform.localScale + box.t_txt.transform.localScale);
    Assert.False(box.animator.Playing);

    // OpenBox(1) returns 1.5 and plays "Open". The text pops to scale 1 between 0.48 and 0.52
    // seconds and rises above y 1.07 while the picture is still small. A second later the text is
    // back at y 1 and the picture is at full scale.
    Assert.Equal(1.5f, box.OpenBox(1));
    Assert.Equal("Open", box.animator.CurrentClip);
    Host.Run(0.48f);
    Assert.Equal(Vector3.zero, box.t_txt.transform.localScale);
    Host.Run(0.04f);
    Assert.Equal(Vector3.one, box.t_txt.transform.localScale);
    Assert.True(box.t_txt.transform.position.y > 1.07f && box.t_Pic.transform.localScale.x < 0.1f);
    Host.Run(1);
    Assert.Equal(new Vector3(0, 1, 0), box.t_txt.transform.position);
    Assert.Equal(Vector3.one, box.t_Pic.transform.localScale);
  }

  private DisplayWidgetsControl Overlay() {
    DisplayWidgetsControl overlay = Add<DisplayWidgetsControl>("Overlay");
    overlay.buttons = new[] { Add<tk2dUIItem>("Close", overlay.gameObject) };
    root.SetActive(true);
    Host.Frame();
    return overlay;
  }

  [Fact]
  public void OverlayShowsOnTheFirstStartOnly() {
    // On the first start the overlay stays and saves "Display" as 1, and its Close button destroys
    // it. After StartSurface loads, a new overlay removes itself at once.
    DisplayWidgetsControl first = Overlay();
    Assert.False(first == null);
    Assert.Equal(1, PlayerPrefs.GetInt("Display", -1));
    first.buttons[0].Click();
    Host.Frame();
    Assert.True(first == null);

    Application.LoadLevel("StartSurface");
    Host.Frame();
    DisplayWidgetsControl later = Overlay();
    Assert.True(later == null);
  }

  [Fact]
  public void RemoveAdsBillsAndOnlyAPaidAnswerRemovesTheAds() {
    RemoveAdButton withButton = Add<RemoveAdButton>("RemoveAd");
    Button button = withButton.gameObject.AddComponent<Button>();
    RemoveAdButton bare = Add<RemoveAdButton>("RemoveAdBare");
    root.SetActive(true);
    Host.Frame();

    // Only the instance with a Button bills: the pointer-up prints the bill line, but nothing is
    // saved and the button stays enabled. The disabled bare instance prints no bill.
    Assert.Contains("bill 8removead_1.99", Output(() => withButton.OnPointerUp(new UnityEngine.EventSystems.PointerEventData())));
    Assert.True(button.enabled);
    Assert.Equal(0, PlayerPrefs.GetInt("RemoveAdButton8removead_1.99", 0));
    bare.enabled = false;
    Assert.DoesNotContain("bill", Output(() => bare.OnButtonClick()));

    // Once the SDK answers paid, the purchase is saved under "RemoveAdButton" plus the product id,
    // the Button is disabled, the bare instance is destroyed, and house interstitials no longer
    // count as requests.
    SDKManager.Instance().answersPaid = true;
    withButton.OnButtonClick();
    Host.Frame();
    Assert.Equal(1, PlayerPrefs.GetInt("RemoveAdButton8removead_1.99", 0));
    Assert.False(button.enabled);
    Assert.True(bare == null);
    SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
    Assert.Equal(0, SDKManager.Instance().interstitialRequests);
  }

  [Fact]
  public void MoreGamesAndRateReachTheSdk() {
    // Each call is observed only through the text the SDK prints to the console.
    Assert.Contains("more games", Output(GameData.MoreGames));
    Assert.Contains("rate page", Output(GameData.Rate));
  }
}
