/*
 * Runs the map-and-mode selection panel. HandButton routes each click by the clicked GameObject's
 * name to helpers that change MapManager's current map and mode, spend coins to unlock maps, or
 * switch between the scene-picking image and the mode-picking image. The panel keeps no selection
 * state of its own. Every choice is written to MapManager.Instance.currentMap or to GameMgr's
 * police flag. Pressing play sets police from the chosen mode, calls GameManager.LoadGame, and a
 * fraction of a second later loads a scene named "Play" plus the map Id.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MapViewPresenter : ViewBase<MapViewPresenter>
{
    /// <summary>
    /// HandButton switches on btn.name, so these constants must equal the GameObject names exactly.
    /// The numeric suffixes must also match the keys built from an index elsewhere, such as
    /// "btnMap" + i and "btnLocked" + i.
    /// </summary>
    public const string btnMap0 = "btnMap0";

    public const string btnMap1 = "btnMap1";

    public const string btnType0 = "btnType0";

    public const string btnType1 = "btnType1";

    public const string btnType2 = "btnType2";

    public const string btnType3 = "btnType3";

    public const string btnPlay = "btnPlay";

    public const string btnNext = "btnNext";

    public const string btnBack = "btnBack";

    public const string btnBack1 = "btnBack1";

    public const string btnLocked0 = "btnLocked0";

    public const string btnLocked1 = "btnLocked1";

    public const string btnGetFree = "btnGetFree";

    public const string btnGetFreeCoins = "btnGetFreeCoins";

    /// <summary>
    /// Hidden while this panel is shown and shown again by HidePanel.
    /// </summary>
    public GameObject carContatiner;

    /// <summary>
    /// Activated in Load just before the play scene starts loading.
    /// </summary>
    public GameObject load;

    protected override void HandButton(GameObject btn)
    {
        // The click sound plays for every button, including names the switch does not handle.
        SoundManager.Instance.PlayAudio("click");

        switch (btn.name)
        {
            case btnMap0:
                SelectedMap(0);
                break;
            case btnMap1:
                SelectedMap(1);
                break;
            case btnType0:
                SelectedType(0);
                break;
            case btnType1:
                SelectedType(1);
                break;
            case btnType2:
                SelectedType(2);
                break;
            case btnType3:
                SelectedType(3);
                break;

            case btnPlay:

                // Police is derived again from the mode at play time, so only mode One starts with
                // police on. Example: choosing type 0 and then type 2 leaves mode Timer, so police
                // ends up false even though SelectedType(0) had set it true.
                GameMgr.Instance.police = false;
                if (MapManager.Instance.currentMap.type == Map.Type.One)
                {
                    GameMgr.Instance.police = true;
                }

                GameManager.LoadGame();

                // Load is called by name through Invoke, 0.2 seconds after GameManager.LoadGame.
                Invoke("Load", 0.2f);
                break;
            case btnNext:
                ShowType();
                ViewBase<PopularizeViewPresenter>.Instance.HidePanel();
                break;
            case btnBack:
                HidePanel();
                ViewBase<CarsViewPresenter>.Instance.ShowPanel();
                break;
            case btnBack1:


                // Returns from the mode picker to the scene picker, undoing what ShowType does.
                ImgDict["imgScene"].gameObject.SetActive(true);
                ImgDict["imgType"].gameObject.SetActive(false);

                break;

            case btnLocked0:
                UnLockedMap(0);
                break;
            case btnLocked1:
                UnLockedMap(1);
                break;
            case btnGetFree:
                GameManager.GetFreeCoint();
                break;
        }
    }

    /// <summary>
    /// The bool from GetCoins for the map's price decides the outcome. On true, the map becomes
    /// current and is marked unlocked, its lock button is hidden because Locked is now false, and
    /// the coin label is refreshed. On false, only a tip appears.
    /// </summary>
    private void UnLockedMap(int i)
    {
        if (PlayerManager.Instance.GetCoins(MapManager.Instance.mapList[i].Price))
        {
            MapManager.Instance.currentMap = MapManager.Instance.mapList[i];
            MapManager.Instance.currentMap.Locked = false;
            ButtonDict["btnLocked" + i].gameObject.SetActive(MapManager.Instance.mapList[i].Locked);
            UpdateCoins();
        }
        else
        {
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("NOT Enough Coins");
        }
    }

    private void SelectedMap(int i)
    {
        // A locked map only shows a tip and leaves currentMap unchanged.
        if (MapManager.Instance.mapList[i].Locked)
        {
            ViewBase<TipViewPresenter>.Instance.UpdateTipMessage("UnLocked");
            return;
        }
        MapManager.Instance.currentMap = MapManager.Instance.mapList[i];
        // The highlight image jumps to the chosen button's world position.
        ImgDict["imgMapbg"].rectTransform.position = ButtonDict["btnMap" + i].GetComponent<RectTransform>().position;

    }

    private void SelectedType(int i)
    {
        // The highlight moves before the switch, so an index outside 0..3 still moves it but
        // leaves the mode unchanged.
        ImgDict["imgMapbg2"].rectTransform.position = ButtonDict["btnType" + i].GetComponent<RectTransform>().position;
        switch (i)
        {
            case 0:
                MapManager.Instance.currentMap.type = Map.Type.One;
                // This true can be overridden, because btnPlay sets police again from the mode and
                // ShowPanel clears it.
                GameMgr.Instance.police = true;
                break;

            case 1:
                MapManager.Instance.currentMap.type = Map.Type.Two;
                break;

            case 2:
                MapManager.Instance.currentMap.type = Map.Type.Timer;
                break;

            case 3:
                MapManager.Instance.currentMap.type = Map.Type.No;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Opening the panel resets police to false and refreshes the coin label.
    /// </summary>
    public void ShowPanel()
    {
        ViewObject.SetActive(true);
        carContatiner.SetActive(false);
        UpdateCoins();
        GameMgr.Instance.police = false;
    }

    public void HidePanel()
    {
        ViewObject.SetActive(false);
        carContatiner.SetActive(true);
        // Hiding this panel also hides the popularize panel.
        ViewBase<PopularizeViewPresenter>.Instance.HidePanel();
    }

    public void ShowScene()
    {
        UpdateCoins();
        // Each map index needs matching "btnLocked{i}" and "txtMapPrice{i}" entries, or the
        // dictionary lookup throws. Example: a list of two maps uses btnLocked0, btnLocked1,
        // txtMapPrice0 and txtMapPrice1.
        for (int i = 0; i < MapManager.Instance.mapList.Count; i++)
        {
            ButtonDict["btnLocked" + i].gameObject.SetActive(MapManager.Instance.mapList[i].Locked);
            TextDict["txtMapPrice" + i].text = MapManager.Instance.mapList[i].Price.ToString();
        }
        ImgDict["imgScene"].gameObject.SetActive(true);
        ImgDict["imgType"].gameObject.SetActive(false);
    }

    public void ShowType()
    {
        // Score0, Score1 and Score2 fill labels 0, 1 and 2. These are the same fields
        // OverViewPresenter.Score picks for modes One, Two and Timer.
        UpdateTextScore(0, PlayerManager.Instance.player.Score0);
        UpdateTextScore(1, PlayerManager.Instance.player.Score1);
        UpdateTextScore(2, PlayerManager.Instance.player.Score2);
        ImgDict["imgType"].gameObject.SetActive(true);
        ImgDict["imgScene"].gameObject.SetActive(false);
    }
    public void UpdateCoins()
    {
        TextDict["txtPlayerCoin"].text = PlayerManager.Instance.player.Coins.ToString();
    }

    public void UpdateTextScore(int id, int score)
    {
        TextDict["txtTypeScore" + id].text = score.ToString();
    }

    private void Load()
    {
        load.SetActive(true);
        // The scene name comes from the map Id, so Id 1 loads "Play1".
        SceneManager.LoadScene("Play" + MapManager.Instance.currentMap.Id);
    }
}
