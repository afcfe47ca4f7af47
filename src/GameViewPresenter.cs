/*
 * Shows the race screen's pause button. On Start it shows its panel, sets time running, mounts the
 * camera and applies the controller and mirror choices kept in SetManager. A pause press hides the
 * panel and opens the pause view.
 */
using UnityEngine;

public class GameViewPresenter : ViewBase<GameViewPresenter>
{
    void Start()
    {
        ShowPanel();
        Time.timeScale = 1;
        GameMgr.Instance.SetCameraParent(SetManager.Instance.CameraType);
        GameMgr.Instance.currentCameraParentIndex = SetManager.Instance.CameraType;
        ViewBase<PauseViewPresenter>.Instance.SetDefController();
        SetManager.Instance.SetUseMirrors(SetManager.Instance.UseMirrors);
    }

    public void ShowPanel()
    {
        ViewObject.SetActive(true);
    }

    protected override void HandButton(GameObject btn)
    {
        SoundManager.Instance.PlayAudio("click");

        if (btn.name == "btnPause")
        {
            ViewObject.SetActive(false);
            ViewBase<PauseViewPresenter>.Instance.ShowPanel();
        }
    }
}
