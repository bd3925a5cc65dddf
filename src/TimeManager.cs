using UnityEngine;

/// <summary>
/// The game's time scale. Setting it sets Time.timeScale, so a pause really stops game time.
/// </summary>
public static class TimeManager
{
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
