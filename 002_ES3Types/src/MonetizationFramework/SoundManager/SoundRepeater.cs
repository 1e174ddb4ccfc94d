using System.Collections.Generic;
using UnityEngine;

namespace MonetizationFramework.SoundManager {
    /// <summary>
    /// Keeps one effect from being started again within a short real-time interval, so a burst of
    /// identical calls plays it once.
    /// </summary>
    public static class SoundRepeater {

        private const float MinRepeatInterval = 0.05f;

        private static readonly Dictionary<string, float> _lastPlayTimes = new Dictionary<string, float>();

        public static bool SoundIsRestricted(string clipName) {
            var now = Time.unscaledTime;
            if (_lastPlayTimes.TryGetValue(clipName, out var last) && now >= last && now - last < MinRepeatInterval) {
                return true;
            }
            _lastPlayTimes[clipName] = now;
            return false;
        }
    }
}
