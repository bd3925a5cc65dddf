using UnityEngine;
using Xunit;

public class LoadingTests : SceneTest
{
    [Fact]
    public void LoadingCopyPlaysDotAndRunsItsStripe()
    {
        GameObject prefab = LoadingPrefab();
        Transform prefabStripe = prefab.GetComponent<LoadingWidgetControl>().LoadingStripe.transform;
        GameData.loadingPlayerPrefs = prefab;

        GameData.InstantiateLoading();
        LoadingWidgetControl copy = GameObject.Find("LoadingWidget(Clone)").GetComponent<LoadingWidgetControl>();
        Host.Frame();

        Assert.Equal("Dot", copy.animation1.CurrentClip);
        Assert.True(copy.animation1.Playing);
        Assert.NotSame(prefabStripe, copy.LoadingStripe.transform);
        Assert.Equal(-0.9f + 0.02f, copy.LoadingStripe.transform.localPosition.x, 3);
        Host.Run(0.6f);
        Assert.Equal(-0.28f, copy.LoadingStripe.transform.localPosition.x, 2);
        Host.Run(1);
        Assert.Equal(0.4f, copy.LoadingStripe.transform.localPosition.x, 1);
        Assert.True(copy.LoadingStripe.transform.localPosition.x < 0.42f);
        Assert.Equal(0, prefabStripe.localPosition.x);
        Assert.False(prefab.GetComponent<tk2dSpriteAnimator>().Playing);
    }

    [Fact]
    public void WaitAndLoadLevelLoadsAfterItsGameTime()
    {
        bool built = false;
        Host.RegisterScene("LoadLevelScene", () => built = true);
        GameData data = Make("GameData").AddComponent<GameData>();
        GameObject scene = root;
        scene.SetActive(true);

        data.StartCoroutine(GameData.WaitAndLoadLevel(2));
        Host.Run(1.9f);
        Assert.False(built);
        Host.Run(0.2f);

        Assert.True(built);
        Assert.Equal("LoadLevelScene", Application.loadedLevelName);
        Assert.True(data == null);
        Assert.True(scene == null);
    }

    [Fact]
    public void WaitAndLoadLevelWaitsWhileTimeIsStopped()
    {
        GameData data = Make("GameData").AddComponent<GameData>();
        root.SetActive(true);
        TimeManager.scale = 0;

        data.StartCoroutine(GameData.WaitAndLoadLevel(2));
        Host.Run(5);

        Assert.Equal(string.Empty, Application.loadedLevelName);
        Assert.False(data == null);
    }
}
