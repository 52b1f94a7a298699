/*
 * Keeps the first ADManager as a static instance that survives scene loads and shows a rewarded
 * video on request. When the video calls back, it plays the reward sound and hands a reward to
 * DynamicGridGenerator.instance according to RewardStr, using bonus as the cheese amount, so
 * callers set those fields before ShowRewardAdVideo.
 */
using UnityEngine;

public class ADManager : MonoBehaviour
{
    public static ADManager instance;
    public static bool isVideoHide;
    public string RewardStr;
    public int bonus;

    void Awake()
    {
        // A later ADManager leaves instance pointing at the first one and is not kept across
        // loads.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void ShowRewardAdVideo()
    {
        AdNetwork.RewardedVideo.Show(OnRewardedVideoWatched);
    }

    // Give the reward named by RewardStr once the video is watched to the end
    void OnRewardedVideoWatched()
    {
        if (AudioManager.Instance)
            AudioManager.Instance.Reward();
        // Any other RewardStr gives only the sound and no reward.
        switch (RewardStr)
        {
            case "ShowHintVideo":
                DynamicGridGenerator.instance.increaseHintOnVideoComplete();
                break;
            case "CheeseBonusVideo":
                DynamicGridGenerator.instance.OnWheelCall();
                break;
            case "RewardCheeseBonusVideo":
                DynamicGridGenerator.instance.UpdateCheeseScore(bonus);
                break;
            case "DrawBonusVideoAgain":
                DynamicGridGenerator.instance.OnAgainSpinCall();
                break;
        }
    }
}
