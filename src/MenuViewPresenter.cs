/*
 * Shows the home menu and routes its button clicks to other view presenters and to GameManager
 * calls. Start marks the game state as home, restores normal time scale and calls ShowPanel.
 * ShowPanel either shows this menu or goes straight to the car view, depending on
 * GameMgr.Instance.menuBack. HandButton picks its action by the clicked object's name. Other
 * presenters are reached through their ViewBase singletons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuViewPresenter : ViewBase<MenuViewPresenter>
{
    public const string btnMore = "btnMore";
    public const string btnPlay = "btnPlay";
    public const string btnExit = "btnExit";
    public const string btnRate = "btnRate";
    public const string btnShare = "btnShare";
    public const string btnRank = "btnRank";
    public const string btnLevel = "btnLevel";
    public const string btnSet = "btnSet";
    public const string btnGetFree = "btnGetFree";
    public const string btnGame1 = "btnGame1";
    public const string txtTickets = "txtTickets";
    // Use this for initialization
    void Start()
    {
        // The state is set before ShowPanel so the home state is already in place when GameStart
        // runs.
        GameMgr.Instance.GameState = GameState.HOME;
        ShowPanel();
        // Sets time back to normal speed in case it was left at another value, such as 0.
        Time.timeScale = 1;
    }

    /// <summary>
    /// 显示menu界面
    /// </summary>
    public void ShowPanel()
    {
        // When menuBack is false, the menu's own ViewObject is not activated and the car view
        // opens instead.
        if (!GameMgr.Instance.menuBack)
        {
            ViewBase<CarsViewPresenter>.Instance.ShowPanel();
        }
        else
        {
            ViewObject.SetActive(true);
        }
        // Runs on both branches, so GameStart is called every time ShowPanel is.
        GameManager.GameStart();
    }

    protected override void HandButton(GameObject btn)
    {
        switch (btn.name)
        {
            case btnMore:
                ViewBase<ShareViewPresenter>.Instance.ShowPanelAndMore();
                break;
            case btnPlay:
                // The car view is shown before this menu is hidden, so the player leaves the menu
                // for that view.
                ViewBase<CarsViewPresenter>.Instance.ShowPanel();
                ViewObject.SetActive(false);
                break;
            case btnExit:
                // The share panel opens in its default mode, with the yes and no buttons shown and
                // the QUIT title.
                GameManager.ExitGame();
                ViewBase<ShareViewPresenter>.Instance.ShowPanel();
                break;
            case btnRate:
                GameManager.RateGame();
                break;
            case btnShare:
                GameManager.ShareOther();
                break;
            case btnRank:
                // Takes the highest of the three scores. For example, Score0 = 10, Score1 = 25 and
                // Score2 = 15 give 25.
                int score = PlayerManager.Instance.player.Score0;
                if (PlayerManager.Instance.player.Score1 > score)
                {
                    score = PlayerManager.Instance.player.Score1;
                }

                if (PlayerManager.Instance.player.Score2 > score)
                {
                    score = PlayerManager.Instance.player.Score2;
                }

                GameManager.ShowLeaderboardsRequested(score, 1);

                break;
            case btnLevel:
                // Uses the same highest-score rule as btnRank, but the result goes to the
                // achievements call.
                int score1 = PlayerManager.Instance.player.Score0;
                if (PlayerManager.Instance.player.Score1 > score1)
                {
                    score1 = PlayerManager.Instance.player.Score1;
                }

                if (PlayerManager.Instance.player.Score2 > score1)
                {
                    score1 = PlayerManager.Instance.player.Score2;
                }

                GameManager.ShowAchievementsRequested(score1);
                break;
            case btnSet:
                ViewBase<SetViewPresenter>.Instance.ShowSeting();
                break;

            case btnGetFree:
                GameManager.GetFreeCoint();
                break;

            case btnGame1:
                GameManager.OpenDownload("com.crazy.racing.drift.dorberex");
                break;

            // This name is matched against a literal rather than a constant.
            case "btnGame2":
                GameManager.OpenDownload("com.speed.storm.wild.speed.dorberex");
                break;
        }
        // The click sound plays after the switch, including for names that match no case.
        SoundManager.Instance.PlayAudio("click");
    }
}
