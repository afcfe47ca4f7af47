/*
 * Forwards download, rating, sharing, leaderboard, achievement, game-state and exit requests by
 * method name to the current Android activity, which is looked up again on every call. Only
 * GetFreeCoint uses the activity's answer: when it reports the rewarded video as watched, the
 * player gains FreeCoins and UpdateCoins runs on every MapViewPresenter found.
 */
using UnityEngine;

public static class GameManager
{
    public const int FreeCoins = 200;

    static AndroidJavaObject Activity()
    {
        return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
    }

    public static void OpenDownload(string package)
    {
        Activity().Call("OpenDownload", package);
    }

    public static void RateGame()
    {
        Activity().Call("RateGame");
    }

    public static void ShareOther()
    {
        Activity().Call("ShareOther");
    }

    public static void ShowLeaderboardsRequested(int score, int board)
    {
        Activity().Call("ShowLeaderboardsRequested", score, board);
    }

    public static void ShowAchievementsRequested(int score)
    {
        Activity().Call("ShowAchievementsRequested", score);
    }

    public static void GameStart()
    {
        Activity().Call("GameStart");
    }

    public static void LoadGame()
    {
        Activity().Call("LoadGame");
    }

    public static void GamePause()
    {
        Activity().Call("GamePause");
    }

    public static void ExitGame()
    {
        Activity().Call("ExitGame");
    }

    public static void ExitMenu()
    {
        Activity().Call("ExitMenu");
    }

    public static void GetFreeCoint()
    {
        // A false answer changes nothing, while a true one takes a player with the starting 300
        // coins to 500.
        if (Activity().Call<bool>("ShowRewardedVideo"))
        {
            PlayerManager.Instance.player.Coins += FreeCoins;
            foreach (MapViewPresenter map in Object.FindObjectsOfType<MapViewPresenter>())
            {
                map.UpdateCoins();
            }
        }
    }
}
