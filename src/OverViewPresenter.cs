/*
 * Shows the end-of-run panel, either as a crash image after a one-second delay or as the results
 * view right away. Both paths stop the game by setting Time.timeScale to 0. Buttons are matched by
 * literal names and passed on to GameManager for rankings, achievements, store pages, rating and
 * sharing, to scene build index 0, or to GameMgr.StartGame for a restart. Score picks the player's
 * stored score for the current map mode and is also called by the pause panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class OverViewPresenter : ViewBase<OverViewPresenter>
{

    protected override void HandButton(GameObject btn)
    {
        switch (btn.name)
        {
            case "btnCancel":
                btnCancelActive();
                break;
            case "btnFree":
                GameManager.GetFreeCoint();
                break;
            case "btnRank":
                // Passes the current mode's score, which is -1 for mode No.
                GameManager.ShowLeaderboardsRequested(Score(), 1);
                break;
            case "btnMenu":
                SceneManager.LoadScene(0);
                break;
            case "btnRestart":
                GameMgr.Instance.StartGame();
                break;
            case "btnLevel":
                GameManager.ShowAchievementsRequested(Score());
                break;
            case "btnTG":
                GameManager.OpenDownload("com.crazy.racing.drift.dorberex");
                break;
            case "btnRate":
                GameManager.RateGame();
                break;
            case "btnShare":
                GameManager.ShareOther();
                break;


        }
    }

    public void HidePanel()
    {
        ViewObject.SetActive(false);
    }

    public void btnCancelActive()
    {
        // Cancel swaps the crash image for the results image.
        ImgDict["imgCrashed"].gameObject.SetActive(false);
        ImgDict["imgOver"].gameObject.SetActive(true);
    }

    public void ShowPanel()
    {
        ViewObject.SetActive(true);
        // The crash image and the freeze come one second after the panel opens. ShowImgCrashed
        // sets timeScale to 0 only once that delay has run.
        Invoke("ShowImgCrashed", 1);
    }

    void ShowImgCrashed()
    {
        ImgDict["imgCrashed"].gameObject.SetActive(true);
        Time.timeScale = 0;
    }

    public void ShowOver()
    {
        ViewObject.SetActive(true);
        ImgDict["imgBroken"].gameObject.SetActive(false);
        ImgDict["imgOver"].gameObject.SetActive(true);
        Time.timeScale = 0;
    }

    public void UpdateOverInfo(int score, int coins, int hightScore, float dis, float miss, float highSpeed)
    {
        // Integers become text by joining them with an empty string. Distance and top speed are
        // rounded to one decimal, so 12.345 shows as 12.3, while miss is printed unrounded.
        TextDict["txtScore"].text = score + string.Empty;
        TextDict["txtCoins"].text = coins + string.Empty;
        TextDict["txtHightScore"].text = hightScore + string.Empty;
        TextDict["txtDistance"].text = Math.Round(dis, 1).ToString();
        TextDict["txtMiss"].text = miss.ToString();
        TextDict["txtHighSpeed"].text = Math.Round(highSpeed, 1).ToString();
    }

    public int Score()
    {
        // -1 is returned for mode No or any mode not listed below.
        int score = -1;
        switch (MapManager.Instance.currentMap.type)
        {
            case Map.Type.One:
                score = PlayerManager.Instance.player.Score0;
                break;
            case Map.Type.Two:
                score = PlayerManager.Instance.player.Score1;
                break;
            case Map.Type.Timer:
                score = PlayerManager.Instance.player.Score2;
                break;
            default:
                break;
        }
        return score;
    }
}
