// The example does Unity's part and no more: it builds each scene's objects as Unity loads them from the scene file,
// lets the player loop send Awake/Start and run time, delivers the typed clicks and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game
{
    /// <summary>
    /// Objects made by Thing for the current scene, in creation order; Print lists the shown ones
    /// and Build empties the list on each scene load.
    /// </summary>
    static List<GameObject> screen = new List<GameObject>();
    /// <summary>
    /// Objects laid out by Child since the last scene load, each placed one 100-unit step further
    /// along x.
    /// </summary>
    static int laidOut;

    public static void Main()
    {
        Start();
        Print();
        string line;
        // Ends at the end of input or once Application.quit is set, and blank lines are skipped
        // without letting time pass.
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() != "")
            {
                Console.WriteLine("> " + line);
                Do(line);
                Print();
            }
        }
    }

    public static void Start()
    {
        // Index 0 is the garage, the only scene in the build list, and Build is the hook
        // PlayerLoop calls to make a scene's objects.
        SceneManager.scenesInBuild = new List<string> { GameMgr.Instance.garageName };
        SceneManager.build = Build;
        SceneManager.LoadScene(0);
        // Pass(0) runs the pending load with Awake and Start and any Invoke already due, without
        // moving the clock.
        PlayerLoop.Pass(0);
    }

    // One typed line, then a second of game time.
    public static void Do(string line)
    {
        // The line must hold a word; Main passes only non-blank lines.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Words after the first must be invariant-culture numbers, so "btnPlay x" or "3,5" becomes
        // NaN and the line is rejected as unknown.
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        Button button = Shown<Button>(words[0]);
        Dropdown dropdown = Shown<Dropdown>(words[0]);
        OverViewPresenter over = Object.FindObjectsOfType<OverViewPresenter>().FirstOrDefault();
        // A bad number rejects the line first, then a bare name clicks a button, then a name with
        // one number sets a dropdown, and only after that are race and over tried.
        if (numbers.Any(float.IsNaN))
        {
            Console.WriteLine("unknown: " + line);
        }
        else if (button != null && numbers.Length == 0)
        {
            button.onClick.Invoke();
        }
        else if (dropdown != null && numbers.Length == 1)
        {
            // "dropCamera 2.7" sets 2 and fires onValueChanged only when that changes the value.
            dropdown.value = (int)numbers[0];
        }
        else if (words[0] == "race" && numbers.Length == 4)
        {
            // "race 1200 3.5 2 88" stores score 1200, distance 3.5, miss 2 and highSpeedAll 88.
            GameMgr.Instance.score = (int)numbers[0];
            GameMgr.Instance.distance = numbers[1];
            GameMgr.Instance.miss = (int)numbers[2];
            GameMgr.Instance.highSpeedAll = numbers[3];
        }
        else if (words[0] == "over" && numbers.Length == 6 && over != null)
        {
            // The first three numbers are truncated to whole numbers, and the command needs an
            // OverViewPresenter, which only the race builds.
            over.UpdateOverInfo((int)numbers[0], (int)numbers[1], (int)numbers[2], numbers[3], numbers[4], numbers[5]);
            over.ShowPanel();
        }
        else
        {
            Console.WriteLine("unknown: " + line);
        }
        // Every line, understood or not, ends with a second of scaled time so due Invokes and
        // scene loads run; while timeScale is 0 the clock stands still.
        PlayerLoop.Pass(1);
    }

    // The shown one of that name; the last made lies on top.
    public static T Shown<T>(string name) where T : Component
    {
        // Where two views share a name such as btnBack, the one made later wins among those found.
        return Object.FindObjectsOfType<T>().LastOrDefault(c => c.name == name);
    }

    public static void Print()
    {
        Console.WriteLine("[" + SceneManager.GetActiveScene().name + "] coins " + PlayerManager.Instance.player.Coins + ", time " + Time.timeScale);
        // Within a listed Thing only behaviours on active children appear, so a hidden panel drops
        // out with everything under it.
        foreach (GameObject shown in screen.Where(o => o.activeInHierarchy))
        {
            Console.WriteLine("  " + shown.name + ": " + string.Join(" ", shown.GetComponentsInChildren<Behaviour>(false).Select(Describe)));
        }
        // The garage builds no camera, so this line shows only in the race, after
        // GameViewPresenter.Start has hung the camera on a car mount.
        if (Camera.main != null)
        {
            Console.WriteLine("  camera on " + Camera.main.transform.parent.name);
        }
    }

    static string Describe(Behaviour shown)
    {
        switch (shown)
        {
            case Text text:
                return shown.name + "=\"" + text.text + "\"";
            case Image image:
                // An image named imgSound with sprite on prints as imgSound:on@ and its position,
                // and one without a sprite has no colon part.
                return shown.name + (image.sprite == null ? "" : ":" + image.sprite.name) + "@" + image.rectTransform.position;
            case Dropdown dropdown:
                return shown.name + "=" + dropdown.value;
            default:
                return shown.name;
        }
    }

    /// <summary>
    /// Any scene other than the garage is built as the race, and sound and the tip view come after
    /// the scene's own objects.
    /// </summary>
    static void Build(string scene)
    {
        screen.Clear();
        laidOut = 0;
        if (scene == GameMgr.Instance.garageName)
        {
            BuildGarage();
        }
        else
        {
            BuildRace();
        }
        BuildSound();
        View<TipViewPresenter>("txtMessage");
    }

    static void BuildGarage()
    {
        GameObject cars = Thing("CarContainer", null);
        GameObject load = Thing("Loading", null);
        load.SetActive(false);
        View<MenuViewPresenter>("btnPlay btnSet btnMore btnExit btnRate btnShare btnRank btnLevel btnGetFree btnGame1 btnGame2 txtTickets");
        View<CarsViewPresenter>("btnBack btnNext");
        MapViewPresenter map = View<MapViewPresenter>("btnBack txtPlayerCoin btnGetFree imgScene{ imgMapbg btnMap0 btnMap1 btnLocked0 btnLocked1 txtMapPrice0 txtMapPrice1 btnNext } -imgType{ imgMapbg2 btnType0 btnType1 btnType2 btnType3 txtTypeScore0 txtTypeScore1 txtTypeScore2 btnBack1 btnPlay }");
        // These fields are filled before PlayerLoop sends Awake and Start, which happen only after
        // Build returns.
        map.carContatiner = cars;
        map.load = load;
        SetViewPresenter set = View<SetViewPresenter>("imgSet{ btnSound txtSound imgSound btnMirrors txtMirrors imgMirrors dropCamera dropControl btnClose }");
        set.onSp = new Sprite { name = "on" };
        set.offSp = new Sprite { name = "off" };
        // Find searches hidden children because imgSet sits under the hidden panel, and a name
        // missing from the string above makes First throw.
        set.dropCamera = Find<Dropdown>(set, "dropCamera");
        set.dropControl = Find<Dropdown>(set, "dropControl");
        set.carContiner = cars;
        View<ShareViewPresenter>("txtTitle btnLeft btnRight btnYes btnNo btnClose");
        PopularizeViewPresenter popularize = View<PopularizeViewPresenter>("imgIcon imgPicture txtTgName btnGame3 btnClose");
        popularize.icons = Enumerable.Range(0, 3).Select(i => new Sprite { name = "icon" + i }).ToArray();
        popularize.xcs = Enumerable.Range(0, 3).Select(i => new Sprite { name = "picture" + i }).ToArray();
        popularize.tgNane = new[] { "Crazy Racing Drift", "Speed Storm", "Racing Extreme" };
        popularize.TGIcon = Find<Image>(popularize, "imgIcon");
        popularize.TGXc = Find<Image>(popularize, "imgPicture");
    }

    static void BuildRace()
    {
        View<GameViewPresenter>("btnPause");
        PauseViewPresenter pause = View<PauseViewPresenter>("imgPause{ txtScore txtDistance txtMiss txtHightSpeed btnResume btnRestart btnQuit btnShowSet btnRank btnLevel btnGame1 btnGame2 } -imgSet{ btnSound txtSound imgSound btnMirrors txtMirrors imgMirrors dropCamera dropControl btnCloseSet }");
        pause.on = new Sprite { name = "on" };
        pause.off = new Sprite { name = "off" };
        pause.dropCamera = Find<Dropdown>(pause, "dropCamera");
        pause.dropControl = Find<Dropdown>(pause, "dropControl");
        View<OverViewPresenter>("imgBroken -imgCrashed{ btnCancel } -imgOver{ txtScore txtCoins txtHightScore txtDistance txtMiss txtHighSpeed btnRestart btnMenu btnRank btnLevel btnFree btnTG btnRate btnShare }");
        GameObject input = new GameObject("InputSystem");
        // The order sets SwitchController's index: Tilt 0, Buttons 1, Wheel 2.
        input.AddComponent<InputSystem>().controllers = new[] { "Tilt", "Buttons", "Wheel" }.Select(name => Thing(name, input)).ToArray();
        GameObject car = new GameObject("Car");
        LineCarControl control = car.AddComponent<LineCarControl>();
        // PlayerLoop runs every Awake before any Start, so GameViewPresenter.Start finds this car
        // registered even though the car is made after the view.
        control.cameraParents = Enumerable.Range(0, 4).Select(i => Child(car, "Mount" + i).transform).ToArray();
        control.mirrors = Thing("Mirrors", car);
        new GameObject("Camera").AddComponent<Camera>();
    }

    static void BuildSound()
    {
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.effectSource = sound.gameObject.AddComponent<AudioSource>();
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.musicSource.clip = new AudioClip { name = "music" };
        sound.musicSource.loop = true;
        sound.clips = new[] { new AudioClip { name = "click" } };
    }

    // A presenter's object with its hidden panel; the panel's children are named in `names`:
    // "name{ ... }" holds the names up to "}", and a leading "-" makes a child start hidden.
    static T View<T>(string names) where T : MonoBehaviour, new()
    {
        // The panel has to be root's first child, because ViewBase.Awake takes GetChild(0) as
        // ViewObject.
        GameObject root = new GameObject(typeof(T).Name);
        // MapViewPresenter gives a panel named MapView, and as a Thing it is printed while shown.
        GameObject panel = Thing(typeof(T).Name.Replace("Presenter", ""), root);
        panel.SetActive(false);
        Stack<GameObject> parents = new Stack<GameObject>();
        parents.Push(panel);
        // In "a{ b } c", b goes under a and "}" pops back, so c is a's sibling; Trim strips '-'
        // and '{' at either end.
        foreach (string name in names.Split(' '))
        {
            if (name == "}")
            {
                parents.Pop();
                continue;
            }
            GameObject child = Child(parents.Peek(), name.Trim('-', '{'));
            child.SetActive(!name.StartsWith("-"));
            if (name.EndsWith("{"))
            {
                parents.Push(child);
            }
        }
        return root.AddComponent<T>();
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        // The fourth object laid out in a scene gets x 300, so positions differ within a scene.
        child.transform.position = new Vector3(100 * laidOut++, 0, 0);
        if (name.StartsWith("btn"))
        {
            child.AddComponent<Button>();
        }
        if (name.StartsWith("img"))
        {
            child.AddComponent<Image>();
        }
        if (name.StartsWith("txt"))
        {
            child.AddComponent<Text>();
        }
        if (name.StartsWith("drop"))
        {
            child.AddComponent<Dropdown>();
        }
        return child;
    }

    // An object that the screen print names while it is shown.
    static GameObject Thing(string name, GameObject parent)
    {
        // A root Thing gets no position, while a parented one goes through Child and so gets a
        // position and any prefix component.
        GameObject thing = parent == null ? new GameObject(name) : Child(parent, name);
        screen.Add(thing);
        return thing;
    }

    static T Find<T>(Component view, string name) where T : Component
    {
        return view.gameObject.GetComponentsInChildren<T>(true).First(c => c.name == name);
    }
}
