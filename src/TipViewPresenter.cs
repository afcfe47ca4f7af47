/*
 * Shows a tip panel with a given message text.
 */
using UnityEngine;
using DG.Tweening;

public class TipViewPresenter : ViewBase<TipViewPresenter>
{
    public const string txtMessage = "txtMessage";


    public void UpdateTipMessage(string message)
    {
        // Turning the panel off and back on re-runs its enable behavior, even if it was already
        // showing.
        ViewObject.SetActive(false);
        UpdateTipMess(message);
        ViewObject.SetActive(true);
    }

    public void UpdateTipMess(string message)
    {
        TextDict[txtMessage].text = message;
    }
}
