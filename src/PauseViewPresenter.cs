/*
 * Runs the in-game pause panel. Opening it notifies GameManager, marks GameMgr paused, freezes
 * time, syncs the controller, camera, mirror and sound displays with SetManager, fills in the run
 * stats and disables every AudioSource found. Resuming, restarting and quitting re-enable those
 * sources. Resume then sets timeScale back to 1, restart reloads the active scene, and quit loads
 * the garage scene. The dropdown listeners store the chosen control or camera in SetManager and
 * apply it straight away to the input system or to GameMgr's camera parent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseViewPresenter : ViewBase<PauseViewPresenter>
{

    public Sprite on;
    public Sprite off;
    public Dropdown dropCamera;
    public Dropdown dropControl;

    /// <summary>
    /// Filled anew by each FindObjectsOfType call and set to null after the sources are re-enabled.
    /// </summary>
    AudioSource[] audios;
    protected override void Awake()
    {
        base.Awake();
        // A new event replaces any listeners set up in the inspector, so only the method added
        // below responds to changes.
        dropCamera.onValueChanged = new Dropdown.DropdownEvent();

        dropCamera.onValueChanged.AddListener(DropCameraChange);

        dropControl.onValueChanged = new Dropdown.DropdownEvent();
        dropControl.onValueChanged.AddListener(DropControlChange);
    }

    private void LoadScene(bool b)
    {
        // true loads the garage scene and calls GameManager.ExitMenu. false reloads the active
        // scene by its name.
        if (b)
        {
            SceneManager.LoadScene(GameMgr.Instance.garageName);
            GameManager.ExitMenu();
            return;
        }
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    private void ResumeGame()
    {
        HidePanel();
        ViewBase<GameViewPresenter>.Instance.ShowPanel();
        // Resume is the path that sets Time.timeScale back to 1 after ShowPanel set it to 0.
        Time.timeScale = 1;
    }

    public void SetDefController()
    {
        // 0 is tilt, 1 is buttons and 2 is wheel. Any other value leaves the current controller as
        // it is.
        switch (SetManager.Instance.ControlType)
        {
            case 0:
                SetTiltController();
                break;
            case 1:
                SetButtonController();
                break;
            case 2:
                SetWheelController();
                break;
        }
    }

    private void SetMirrorsAndSound()
    {
        // The sound labels invert the flag because it means mute, so SoundMute true shows "Off".
        TextDict["txtMirrors"].text = SetManager.Instance.UseMirrors ? "On" : "Off";
        TextDict["txtSound"].text = SetManager.Instance.SoundMute ? "Off" : "On";
        ImgDict["imgSound"].sprite = SetManager.Instance.SoundMute ? off : on;
        ImgDict["imgMirrors"].sprite = SetManager.Instance.UseMirrors ? on : off;
    }

    private void SetController(int type)
    {
        InputSystem.inputSystem.SwitchController(type);
    }

    private void SetTiltController()
    {
        // Only tilt turns wheelControl off. Buttons and wheel both set it on and are told apart by
        // the index given to SwitchController.
        GameMgr.Instance.lineCarControl.wheelControl = false;
        SetController(0);
    }

    private void SetWheelController()
    {
        GameMgr.Instance.lineCarControl.wheelControl = true;
        SetController(2);
    }

    private void SetButtonController()
    {
        GameMgr.Instance.lineCarControl.wheelControl = true;
        SetController(1);
    }

    public void ShowPanel()
    {
        GameManager.GamePause();
        ViewObject.SetActive(true);
        GameMgr.Instance.GameState = GameState.PAUSE;
        Time.timeScale = 0;
        SetDefController();
        SetMirrorsAndSound();
        UpdatePauseInfo(GameMgr.Instance.score, GameMgr.Instance.distance, GameMgr.Instance.miss, GameMgr.Instance.highSpeedAll);
        // Setting a Dropdown's value fires onValueChanged when the value differs, so
        // DropCameraChange and DropControlChange can run here.
        dropCamera.value = GameMgr.Instance.currentCameraParentIndex;
        dropControl.value = SetManager.Instance.ControlType;
        // FindObjectsOfType finds sources on active objects. Disabling them silences the whole
        // scene while paused.
        audios = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            audios[i].enabled = false;
        }
    }

    public void HidePanel()
    {
        ViewObject.SetActive(false);
        audios = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            audios[i].enabled = true;
            // Only looping sources are restarted with Play. One-shot sounds stay stopped even
            // though they are enabled again.
            if (audios[i].loop)
            {
                audios[i].Play();
            }
        }
        audios = null;
    }

    protected override void HandButton(GameObject btn)
    {
        SoundManager.Instance.PlayAudio("click");
        switch (btn.name)
        {
            case "btnResume":
                ResumeGame();
                break;
            case "btnQuit":
                // Sources are re-enabled before the scene change, and loops are not replayed here.
                audios = FindObjectsOfType<AudioSource>();
                for (int i = 0; i < audios.Length; i++)
                {
                    audios[i].enabled = true;
                }
                audios = null;
                LoadScene(true);
                break;
            case "btnShowSet":
                ImgDict["imgSet"].gameObject.SetActive(true);
                ImgDict["imgPause"].gameObject.SetActive(false);
                break;
            case "btnRestart":
                audios = FindObjectsOfType<AudioSource>();
                for (int i = 0; i < audios.Length; i++)
                {
                    audios[i].enabled = true;
                }
                audios = null;
                LoadScene(false);
                break;
            case "btnMirrors":
                SetManager.Instance.UseMirrors = !SetManager.Instance.UseMirrors;
                TextDict["txtMirrors"].text = SetManager.Instance.UseMirrors ? "On" : "Off";
                // The mirror flag is toggled and then applied through SetUseMirrors. The sound
                // case below only toggles the flag and updates its display.
                SetManager.Instance.SetUseMirrors(SetManager.Instance.UseMirrors);
                ImgDict["imgMirrors"].sprite = SetManager.Instance.UseMirrors ? on : off;
                break;
            case "btnSound":
                SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
                TextDict["txtSound"].text = SetManager.Instance.SoundMute ? "Off" : "On";
                ImgDict["imgSound"].sprite = SetManager.Instance.SoundMute ? off : on;
                break;
            case "btnCloseSet":
                ImgDict["imgSet"].gameObject.SetActive(false);
                ImgDict["imgPause"].gameObject.SetActive(true);
                break;
            case "btnGame1":
                GameManager.OpenDownload("com.crazy.racing.drift.dorberex");
                break;
            case "btnGame2":
                GameManager.OpenDownload("com.speed.storm.wild.speed.dorberex");
                break;
            case "btnLevel":
                GameManager.ShowAchievementsRequested(OverViewPresenter.Instance.Score());
                break;
            case "btnRank":
                GameManager.ShowLeaderboardsRequested(OverViewPresenter.Instance.Score(), 1);
                break;
        }
    }
    public void DropControlChange(int i)
    {
        SetManager.Instance.ControlType = i;
        SetDefController();
    }

    public void DropCameraChange(int i)
    {
        SetManager.Instance.CameraType = i;

        // Indices 0..3 move the camera. Any other index is still stored in SetManager and
        // currentCameraParentIndex without calling SetCameraParent.
        switch (i)
        {
            case 0:
                GameMgr.Instance.SetCameraParent(0);
                break;

            case 1:
                GameMgr.Instance.SetCameraParent(1);
                break;
            case 2:
                GameMgr.Instance.SetCameraParent(2);
                break;
            case 3:
                GameMgr.Instance.SetCameraParent(3);
                break;
        }

        GameMgr.Instance.currentCameraParentIndex = i;
    }

    public void UpdatePauseInfo(int score, float dis, int miss, float high)
    {
        TextDict["txtScore"].text = score.ToString();
        // One decimal with a suffix, so a distance of 3.456 shows as "3.5KM". Top speed uses the
        // same format with "SEC".
        TextDict["txtDistance"].text = dis.ToString("0.0") + "KM";
        TextDict["txtMiss"].text = miss.ToString();
        TextDict["txtHightSpeed"].text = high.ToString("0.0") + "SEC";
    }
}
