/*
 * Serves as the base of the view presenters. On Awake each one becomes the static Instance of its
 * own type and takes its first child as the panel it shows and hides. It also indexes every
 * Button, Image and Text below it by object name, hidden ones included. Each click calls
 * HandButton with that button's object, which subclasses override.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ViewBase<T> : MonoBehaviour where T : ViewBase<T>
{
    public static T Instance;

    public GameObject ViewObject;

    protected Dictionary<string, Button> ButtonDict = new Dictionary<string, Button>();
    protected Dictionary<string, Image> ImgDict = new Dictionary<string, Image>();
    protected Dictionary<string, Text> TextDict = new Dictionary<string, Text>();

    protected virtual void Awake()
    {
        Instance = (T)this;
        ViewObject = transform.GetChild(0).gameObject;
        foreach (Button button in gameObject.GetComponentsInChildren<Button>(true))
        {
            // Under a repeated name the dictionary keeps the last button, yet every button still
            // gets its listener.
            ButtonDict[button.name] = button;
            button.onClick.AddListener(() => HandButton(button.gameObject));
        }
        foreach (Image img in gameObject.GetComponentsInChildren<Image>(true))
        {
            ImgDict[img.name] = img;
        }
        foreach (Text text in gameObject.GetComponentsInChildren<Text>(true))
        {
            TextDict[text.name] = text;
        }
    }

    protected virtual void HandButton(GameObject btn)
    {
    }
}
