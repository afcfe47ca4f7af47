/*
 * Shows a panel for one randomly chosen entry and opens the download for that entry when it is
 * tapped. The icons, xcs and tgNane arrays are parallel, so a single random index selects the
 * icon, the second image and the name together. The index is stored so the button handler can use
 * it later. The panel is shown at most three times, counted through GameMgr.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopularizeViewPresenter : ViewBase<PopularizeViewPresenter>
{
    public Sprite[] icons;
    public Sprite[] xcs;
    public string[] tgNane;
    public Image TGIcon;
    public Image TGXc;
    public int index;

    protected override void HandButton(GameObject btn)
    {
        SoundManager.Instance.PlayAudio("click");

        switch (btn.name)
        {
            case "btnClose":
                HidePanel();
                break;
            case "btnGame3":
                OpenDownLoad(index);
                break;

        }
    }

    public void ShowPanel()
    {
        // The count goes up even on calls that return early. On the fourth call tgcount becomes 4,
        // which is greater than 3, so the panel stays hidden.
        GameMgr.Instance.tgcount++;
        if (GameMgr.Instance.tgcount > 3)
        {
            return;
        }
        // The integer Random.Range excludes its upper bound, so the index lies between 0 and
        // icons.Length - 1. xcs and tgNane must have at least that many entries.
        index = Random.Range(0, icons.Length);
        TGIcon.sprite = icons[index];
        TGXc.sprite = xcs[index];
        TextDict["txtTgName"].text = tgNane[index];
        ViewObject.SetActive(true);
    }

    private void OpenDownLoad(int index)
    {
        // Only indexes 0 to 2 open a download. Any other index does nothing.
        switch (index)
        {
            case 0:
                GameManager.OpenDownload("com.crazy.racing.drift.dorberex");
                break;
            case 1:
                GameManager.OpenDownload("com.speed.storm.wild.speed.dorberex");
                break;
            case 2:
                GameManager.OpenDownload("com.racing.extreme.speed.fast.dorberex");
                break;
        }
    }

    public void HidePanel()
    {
        ViewObject.SetActive(false);
    }
}
