// Stand-in for the standard assets' cross-platform input (CrossPlatformInputManager): a touch
// button's SetButtonDown reads as down during the next frame only.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        private static readonly Dictionary<string, int> downFrames = new Dictionary<string, int>();

        public static void SetButtonDown(string name)
        {
            downFrames[name] = Time.frameCount + 1;
        }

        public static bool GetButtonDown(string name)
        {
            return downFrames.TryGetValue(name, out int frame) && frame == Time.frameCount;
        }
    }
}
