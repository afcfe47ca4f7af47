/*
 * Holds game-wide state in one static instance: the last race's results, the camera mount in use
 * and the scene's car control. SetCameraParent needs the lineCarControl that LineCarControl.Awake
 * sets, and a main camera. StartGame sets time running again and reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMgr
{
    public static GameMgr Instance = new GameMgr();

    public GameState GameState;
    public bool police;
    public bool menuBack;
    public string garageName = "Garage";
    public int tgcount;

    public int score;
    public float distance;
    public int miss;
    public float highSpeedAll;

    public int currentCameraParentIndex;
    public LineCarControl lineCarControl;

    public void SetCameraParent(int i)
    {
        Transform mount = lineCarControl.cameraParents[i];
        Camera.main.transform.SetParent(mount);
        Camera.main.transform.position = mount.position;
    }

    public void StartGame()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
