/*
 * Tests for the level win menu, run in a hosted scene. BuildWin sets the remaining game time and
 * wires stars, buttons, sounds and the loading prefab onto a GameWinMenu, then runs one frame.
 * Each test then advances simulated time with Host.Run or Host.Frame. It checks star and button
 * scales, sound state, saved PlayerPrefs grades or the loaded scene name.
 */
using UnityEngine;
using Xunit;

public class WinMenuTests : SceneTest {
  private GameWinMenu menu;

  /// <summary>The win screen of a level: three stars, four buttons that pop in as "winOverButton".</summary>
  private void BuildWin(float gameTime) {
    GameData.gameTime = gameTime;
    menu = Add<GameWinMenu>("WinMenu");
    menu.s1 = Make("Star1");
    menu.s2 = Make("Star2");
    menu.s3 = Make("Star3");
    menu.nextButton = Add<tk2dUIItem>("Next");
    menu.backButton = Add<tk2dUIItem>("Back");
    menu.resetButton = Add<tk2dUIItem>("Reset");
    menu.chooseButton = Add<tk2dUIItem>("Choose");
    foreach (tk2dUIItem button in new[] { menu.nextButton, menu.backButton, menu.resetButton, menu.chooseButton }) {
      button.gameObject.AddComponent<UITween>().tweenName = "winOverButton";
    }
    menu.starSound = Add<AudioSource>("StarSound");
    menu.winSound = Add<AudioSource>("WinSound");
    menu.loadingPlayerPrefs = LoadingPrefab();
    root.SetActive(true);
    // After this frame GameData.loadingPlayerPrefs already holds the menu's prefab, as the first
    // test asserts.
    Host.Frame();
  }

  private int GrownStars() {
    // A star counts as grown only at exactly Vector3.one, so one still tweening is not counted.
    return System.Array.FindAll(new[] { menu.s1, menu.s2, menu.s3 }, star => star.transform.localScale == Vector3.one).Length;
  }

  private bool ButtonsShown() {
    return menu.nextButton.transform.localScale == Vector3.one && menu.chooseButton.transform.localScale == Vector3.one;
  }

  [Fact]
  public void StarsSoundInTurnThenRatePromptShowsButtonsAndJingle() {
    GameData.bgmValue = 0.7f;
    BuildWin(22);
    Assert.Same(menu.loadingPlayerPrefs, GameData.loadingPlayerPrefs);
    Assert.Equal(0, GrownStars());
    Assert.False(ButtonsShown());
    // No star sound by 0.76s, but one plays by 0.82s. Each later 0.8s step raises the pitch from 1
    // to 1.2 to 1.6, and the jingle starts with the third star at bgmValue volume.
    Host.Run(0.76f);
    Assert.False(menu.starSound.isPlaying);

    Host.Run(0.06f);
    Assert.True(menu.starSound.isPlaying);
    Assert.Equal(1, menu.starSound.pitch);
    Host.Run(0.8f);
    Assert.Equal(1.2f, menu.starSound.pitch);
    Assert.False(menu.winSound.isPlaying);
    Host.Run(0.8f);
    Assert.Equal(1.6f, menu.starSound.pitch);
    Assert.True(menu.winSound.isPlaying);
    Assert.Equal(0.7f, menu.winSound.volume);

    Host.Run(0.4f);
    Assert.Equal(3, GrownStars());
    Assert.True(ButtonsShown());
  }

  /// <summary>
  /// Remaining time 22 gives 3 stars, 15 gives 2, 7 gives 1 and 3 gives none. The grade is saved
  /// under "Level" plus currentLevel.
  /// </summary>
  [Theory]
  [InlineData(22, 3)]
  [InlineData(15, 2)]
  [InlineData(7, 1)]
  [InlineData(3, 0)]
  public void RemainingTimeGivesTheGradeShownAndSaved(float gameTime, int grade) {
    GameData.currentLevel = 5;
    BuildWin(gameTime);
    Host.Run(3);

    Assert.Equal(grade, GrownStars());
    Assert.Equal(grade, PlayerPrefs.GetInt("Level5", -1));
    Assert.True(ButtonsShown());
  }

  [Fact]
  public void OnlyABetterGradeIsSavedAndDebugBuildsUseTheirOwnKeys() {
    // The stored 2 beats the 1 earned with time 7, so it stays. Later, the debug flag sends the 3
    // to "DebugLevel1" and leaves "Level1" untouched.
    PlayerPrefs.SetInt("Level1", 2);
    BuildWin(7);
    Assert.Equal(2, PlayerPrefs.GetInt("Level1", -1));

    GameData.isDebugVersioin = true;
    BuildWin(22);
    Assert.Equal(2, PlayerPrefs.GetInt("Level1", -1));
    Assert.Equal(3, PlayerPrefs.GetInt("DebugLevel1", -1));
  }

  [Fact]
  public void SoundAndMusicOffKeepStarsAndJingleSilent() {
    GameData.isOnSound = GameData.isOnBgm = false;
    BuildWin(22);
    Host.Run(3);

    Assert.False(menu.starSound.isPlaying);
    Assert.False(menu.winSound.isPlaying);
    Assert.True(ButtonsShown());
  }

  [Fact]
  public void NextLoadsTheNextLevelThroughLoadingAndChooseLevelAfterTheLast() {
    bool loaded = false;
    Host.RegisterScene("LoadLevelScene", () => loaded = true);
    GameData.currentLevel = 3;
    BuildWin(3);

    menu.nextButton.Click();
    Assert.Equal(4, GameData.currentLevel);
    Assert.NotNull(GameObject.Find("LoadingWidget(Clone)"));
    // The loading widget appears at once, and the scene load only follows after about a second.
    Host.Run(1.02f);
    Assert.True(loaded);

    // After level 20, Next leads to ChooseLevel instead of a further level.
    GameData.currentLevel = 20;
    BuildWin(3);
    menu.nextButton.Click();
    Host.Run(2);
    Assert.Equal("ChooseLevel", Application.loadedLevelName);
  }

  [Fact]
  public void ResetReloadsTheLevelWithClearedFlags() {
    int builds = 0;
    Host.RegisterScene("Level3", () => builds++);
    Application.LoadLevel("Level3");
    Host.Frame();
    BuildWin(3);
    // These flags and the zero time scale are set after building, so the asserts below show that
    // Reset clears them.
    GameData.isWin = GameData.isStop = GameData.isGameOver = true;
    TimeManager.scale = 0;

    menu.resetButton.Click();
    Host.Frame();

    Assert.False(GameData.isWin || GameData.isStop || GameData.isGameOver);
    Assert.Equal(1, TimeManager.scale);
    // One build comes from the explicit load above and one from Reset.
    Assert.Equal(2, builds);
    // Unity's == reports a destroyed object as null, so this shows the reload removed the menu.
    Assert.True(menu == null);
  }

  [Fact]
  public void ChooseAndBackLoadTheirScenes() {
    BuildWin(3);
    menu.chooseButton.Click();
    Host.Frame();
    Assert.Equal("ChooseLevel", Application.loadedLevelName);

    BuildWin(3);
    menu.backButton.Click();
    Host.Frame();
    Assert.Equal("StartSurface", Application.loadedLevelName);
  }
}
