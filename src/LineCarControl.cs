/*
 * On Awake it registers itself in GameMgr, which uses its camera mounts and mirrors.
 */
using UnityEngine;

public class LineCarControl : MonoBehaviour
{
    public bool wheelControl;
    public Transform[] cameraParents;
    public GameObject mirrors;

    void Awake()
    {
        GameMgr.Instance.lineCarControl = this;
    }
}
