// Stand-in for the ad network's rewarded videos: no ad is served. It prints that a rewarded video
// was shown and reports it watched to the end in the next frame.
using System;
using UnityEngine;

namespace AdNetwork
{
    public static class RewardedVideo
    {
        public static void Show(Action onWatched)
        {
            Debug.Log("[ad] rewarded video shown (stand-in: no ad served), watched to the end");
            Engine.NextFrame(onWatched);
        }
    }
}
