/*
 * Runs the menu settings panel. It toggles SetManager's sound-mute and mirror flags, records the
 * camera and control dropdown choices in SetManager, and goes back to the cars panel when closed.
 * ShowSeting opens the window and copies SetManager's state into the labels, sprites and
 * dropdowns. Unlike the pause panel, dropdown changes here are only stored and are not applied to
 * a camera or controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetViewPresenter : ViewBase<SetViewPresenter>
{
    /// <summary>
    /// HandButton and the dictionary lookups match on these names, so they must equal the
    /// GameObject names.
    /// </summary>
    public const string btnSound = "btnSound";
    public const string btnMirrors = "btnMirrors";
    public const string btnClose = "btnClose";
    public const string txtSound = "txtSound";
    public const string txtMirrors = "txtMirrors";
    public const string imgSet = "imgSet";
    public const string off = "off";
    public const string on = "on";

    public Sprite onSp;
    public Sprite offSp;
    public Dropdown dropCamera;
    public Dropdown dropControl;


    public GameObject carContiner;
    protected override void Awake()
    {
        base.Awake();
        // A new event drops any inspector listeners, so only DropCameraChange responds.
        dropCamera.onValueChanged = new Dropdown.DropdownEvent();

        dropCamera.onValueChanged.AddListener(DropCameraChange);

        dropControl.onValueChanged = new Dropdown.DropdownEvent();
        dropControl.onValueChanged.AddListener(DropControlChange);
    }


    protected override void HandButton(GameObject btn)
    {
        SoundManager.Instance.PlayAudio("click");

        switch (btn.name)
        {
            case btnSound:
                SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
                UpdateSound(SetManager.Instance.SoundMute);

                // PlayBGM is called after every toggle, once the mute flag has already been
                // updated.
                SoundManager.Instance.PlayBGM();
                break;

            case btnMirrors:
                SetManager.Instance.UseMirrors = !SetManager.Instance.UseMirrors;
                UpdateMirrors(SetManager.Instance.UseMirrors);
                break;

            case btnClose:
                HidePanel();
                break;
        }
    }

    public void DropControlChange(int i)
    {
        SetManager.Instance.ControlType = i;
    }

    public void DropCameraChange(int i)
    {
        SetManager.Instance.CameraType = i;
    }

    public void UpdateSound(bool b)
    {
        // The label shows sound state, the inverse of the mute flag, so b true shows "OFF".
        TextDict[txtSound].text = b ? "OFF" : "ON";
        ImgDict["imgSound"].sprite = b ? offSp : onSp;
    }

    public void UpdateMirrors(bool b)
    {
        TextDict[txtMirrors].text = b ? "ON" : "OFF";
        ImgDict["imgMirrors"].sprite = b ? onSp : offSp;
    }

    public void ShowSetWindow()
    {
        ViewObject.SetActive(true);
        ImgDict[imgSet].gameObject.SetActive(true);
    }

    public void HidePanel()
    {
        ViewObject.SetActive(false);
        // Closing always brings back the cars panel.
        ViewBase<CarsViewPresenter>.Instance.ShowPanel();
    }

    public void ShowSeting()
    {
        ShowSetWindow();
        UpdateSound(SetManager.Instance.SoundMute);
        UpdateMirrors(SetManager.Instance.UseMirrors);
        // Setting a Dropdown's value fires the listeners when it changes, and they write the same
        // value back into SetManager.
        dropCamera.value = SetManager.Instance.CameraType;
        dropControl.value = SetManager.Instance.ControlType;
    }
}
