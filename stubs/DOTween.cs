// Stand-in for DOTween (DG.Tweening): only the delayed call, run by the host's player loop.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
    }

    public static class DOVirtual
    {
        /// <summary>Calls back once the delay has passed, in real time when ignoreTimeScale is set.</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            double start = ignoreTimeScale ? Time.preciseRealTime : Time.preciseTime;
            Host.delayedCalls.Add(new System.Collections.Generic.KeyValuePair<System.Func<bool>, System.Action>(
                () => (ignoreTimeScale ? Time.preciseRealTime : Time.preciseTime) - start >= delay - 1e-6,
                () => callback()));
            return new Tween();
        }
    }
}
