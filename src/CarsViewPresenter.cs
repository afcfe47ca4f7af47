/*
 * Runs the car-choice panel's two buttons, each press first playing the click sound. btnNext hides
 * the panel and opens the map view on its scene page, together with the popularize view. btnBack
 * hides it, sets GameMgr.menuBack and reopens the menu.
 */
using UnityEngine;

public class CarsViewPresenter : ViewBase<CarsViewPresenter>
{
    public const string btnNext = "btnNext";
    public const string btnBack = "btnBack";

    protected override void HandButton(GameObject btn)
    {
        SoundManager.Instance.PlayAudio("click");

        switch (btn.name)
        {
            case btnNext:
                ViewObject.SetActive(false);
                ViewBase<MapViewPresenter>.Instance.ShowPanel();
                ViewBase<MapViewPresenter>.Instance.ShowScene();
                ViewBase<PopularizeViewPresenter>.Instance.ShowPanel();
                break;
            case btnBack:
                ViewObject.SetActive(false);
                GameMgr.Instance.menuBack = true;
                ViewBase<MenuViewPresenter>.Instance.ShowPanel();
                break;
        }
    }

    public void ShowPanel()
    {
        ViewObject.SetActive(true);
    }
}
