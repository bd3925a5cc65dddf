// The host's part of one play-through, as the engine and the scenes would do it: it registers the
// scenes and prefabs, builds the objects a scene holds, sets their fields, activates them and runs
// frames, printing what the scripts do.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        GameObject loading = Host.Prefab("LoadingWidget");
        LoadingWidgetControl widget = loading.AddComponent<LoadingWidgetControl>();
        widget.LoadingStripe = new GameObject("Stripe").AddComponent<tk2dSprite>();
        widget.LoadingStripe.transform.SetParent(loading.transform, false);
        Host.RegisterScene("LoadLevelScene", () => Console.WriteLine("LoadLevelScene loaded, current level " + GameData.currentLevel));

        GameData.loadingPlayerPrefs = loading;
        GameData.InstantiateLoading();
        GameData data = new GameObject("GameData").AddComponent<GameData>();
        data.StartCoroutine(GameData.WaitAndLoadLevel(2));
        Host.Run(1);
        Console.WriteLine("loading stripe at x " + GameObject.Find("LoadingWidget(Clone)").GetComponent<LoadingWidgetControl>().LoadingStripe.transform.localPosition.x);
        Host.Run(1.1f);
    }
}
