/// <summary>
/// Holds the settings choices, and SetUseMirrors only shows or hides the registered car's mirrors
/// without storing the choice.
/// </summary>
public class SetManager
{
    public static SetManager Instance = new SetManager();

    public bool SoundMute;
    public bool UseMirrors;
    public int ControlType;
    public int CameraType;

    public void SetUseMirrors(bool b)
    {
        GameMgr.Instance.lineCarControl.mirrors.SetActive(b);
    }
}
