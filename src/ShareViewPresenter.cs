/*
 * Drives a single panel that has two modes. ShowPanel sets up the quit confirmation, with the yes
 * and no buttons visible and the QUIT title. ShowPanelAndMore uses the same panel without those
 * buttons and with the MORE title. The left and right buttons open downloads, btnYes quits the
 * application, and both btnClose and btnNo only hide the panel.
 */
using UnityEngine;
using DG.Tweening;

public class ShareViewPresenter : ViewBase<ShareViewPresenter>
{
    public const string btnLeft = "btnLeft";
    public const string btnRight = "btnRight";
    public const string btnClose = "btnClose";
    public const string btnYes = "btnYes";
    public const string btnNo = "btnNo";
    public const string txtTitle = "txtTitle";
    public const string QUIT = "QUIT";
    public const string MORE = "MORE";

    public void ShowPanelAndMore()
    {
        // The order matters here. ShowPanel turns the yes and no buttons on, and HideYesNo then
        // turns them off and replaces the title.
        ShowPanel();
        HideYesNo();
    }

    public void ShowPanel()
    {
        ViewObject.SetActive(true);
        ShowYesNo();
    }

    protected override void HandButton(GameObject btn)
    {
        SoundManager.Instance.PlayAudio("click");

        switch (btn.name)
        {
            case btnLeft:
                GameManager.OpenDownload("com.crazy.racing.drift.dorberex");
                break;
            case btnRight:
                GameManager.OpenDownload("com.speed.storm.wild.speed.dorberex");
                break;

            case btnClose:
                HidePanel();
                break;
            case btnYes:
                Application.Quit();
                break;
            case btnNo:
                HidePanel();
                break;
        }
    }

    public void ShowYesNo()
    {
        // ButtonDict and TextDict must contain these keys, or the lookup fails.
        ButtonDict[btnYes].gameObject.SetActive(true);
        ButtonDict[btnNo].gameObject.SetActive(true);
        TextDict[txtTitle].text = QUIT;


    }

    public void HideYesNo()
    {
        ButtonDict[btnYes].gameObject.SetActive(false);
        ButtonDict[btnNo].gameObject.SetActive(false);
        TextDict[txtTitle].text = MORE;

    }

    public void HidePanel()
    {
        ViewObject.SetActive(false);

    }
}
