/*
 * Covers the loading widget. GameData.InstantiateLoading makes a copy of the prefab that plays its
 * "Dot" clip and moves its stripe, while the prefab itself stays untouched.
 * GameData.WaitAndLoadLevel loads nothing while TimeManager.scale is 0.
 */
using UnityEngine;
using Xunit;

public class LoadingTests : SceneTest {
  [Fact]
  public void LoadingCopyPlaysDotAndRunsItsStripe() {
    GameObject prefab = LoadingPrefab();
    Transform prefabStripe = prefab.GetComponent<LoadingWidgetControl>().LoadingStripe.transform;
    GameData.loadingPlayerPrefs = prefab;

    GameData.InstantiateLoading();
    LoadingWidgetControl copy = GameObject.Find("LoadingWidget(Clone)").GetComponent<LoadingWidgetControl>();
    Host.Frame();

    Assert.Equal("Dot", copy.animation1.CurrentClip);
    Assert.True(copy.animation1.Playing);
    // The copy's stripe starts from -0.9 and is at -0.88 after the first frame. It reaches -0.28
    // after 0.6 more seconds and 0.4 after another second.
    Assert.Equal(-0.9f + 0.02f, copy.LoadingStripe.transform.localPosition.x, 3);
    Host.Run(0.6f);
    Assert.Equal(-0.28f, copy.LoadingStripe.transform.localPosition.x, 2);
    Host.Run(1);
    Assert.Equal(0.4f, copy.LoadingStripe.transform.localPosition.x, 1);
    // Only the copy moves and plays: the prefab's stripe stays at 0 and its animator is not
    // playing.
    Assert.Equal(0, prefabStripe.localPosition.x);
    Assert.False(prefab.GetComponent<tk2dSpriteAnimator>().Playing);
  }

  [Fact]
  public void WaitAndLoadLevelWaitsWhileTimeIsStopped() {
    GameData data = Make("GameData").AddComponent<GameData>();
    root.SetActive(true);
    // With the time scale at 0, five seconds of frames load no level, and the GameData object is
    // not destroyed.
    TimeManager.scale = 0;

    data.StartCoroutine(GameData.WaitAndLoadLevel(2));
    Host.Run(5);

    Assert.Equal(string.Empty, Application.loadedLevelName);
    Assert.False(data == null);
  }
}
