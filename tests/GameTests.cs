/*
 * Drives the garage, menu and race screens through Game.Do with the names of buttons and commands,
 * then checks the shown texts and buttons, the open views, the managers' fields and the platform
 * and audio lines printed to the console. The constructor clears the quit flag, points Console at
 * a fresh StringWriter and calls Game.Start, so each test begins on the cars view with 300 coins
 * and the first map current. These singletons, Time.timeScale and Console are shared by the whole
 * process, so the assembly attribute runs the tests one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the garage as the example does, with new managers, and plays the example's own lines.
public class GameTests
{
    /// <summary>
    /// Receives everything written to Console during the test, including the lines starting with
    /// platform: and audio: that Asked and the sound tests search.
    /// </summary>
    StringWriter output = new StringWriter();
    /// <summary>
    /// The PlayerManager's own player, so setting Coins or scores here changes what the screens
    /// read and show.
    /// </summary>
    Player player;
    MapManager maps;

    public GameTests()
    {
        // The static Instance fields outlive each test object, so fresh managers are set before
        // Game.Start; otherwise coins, scores and settings would carry over from an earlier test.
        GameMgr.Instance = new GameMgr();
        SetManager.Instance = new SetManager();
        PlayerManager.Instance = new PlayerManager();
        MapManager.Instance = maps = new MapManager();
        player = PlayerManager.Instance.player;
        // btnYes sets this static flag in one test, so it is cleared for the next.
        Application.quit = false;
        // Redirected before Game.Start so the GameStart() call made on start is captured; the
        // start test expects exactly one.
        Console.SetOut(output);
        Game.Start();
    }

    static void Do(params string[] lines)
    {
        // Plays each line through Game.Do in order; a line may carry numbers after the name, as in
        // dropCamera 2 or over 1 2 3 4 5 6.
        Array.ForEach(lines, Game.Do);
    }

    // How often the platform was asked that since the test began or the last Clear.
    int Asked(string call)
    {
        // Splitting on the full call text yields one piece more than there are matches: a log
        // holding platform: RateGame() twice splits into three pieces, giving 2. Arguments are
        // part of the text, so OpenDownload calls for different packages are counted apart.
        return output.ToString().Split("platform: " + call).Length - 1;
    }

    void Clear()
    {
        // Empties the writer's buffer in place, so Console keeps writing into the same writer and
        // Asked counts only what follows.
        output.GetStringBuilder().Clear();
    }

    static string Text(string name)
    {
        // Null when Game.Shown finds no Text of that name, as the null-conditional then skips
        // reading the text.
        return Game.Shown<Text>(name)?.text;
    }

    static string[] Texts(params string[] names)
    {
        // Keeps the order of the names, so results compare element by element with an expected
        // array.
        return names.Select(Text).ToArray();
    }

    static bool Shown(string name)
    {
        // False when Game.Shown finds no Button of that name.
        return Game.Shown<Button>(name) != null;
    }

    static bool Open<T>() where T : ViewBase<T>
    {
        // Reads activeSelf of the view's object, so a view counts as open by its own flag even if
        // a parent is inactive.
        return ViewBase<T>.Instance.ViewObject.activeSelf;
    }

    static LineCarControl Car()
    {
        return GameMgr.Instance.lineCarControl;
    }

    static bool[] Controllers()
    {
        // Active flags of the input controllers in list order; control type 2 leaves only the
        // third active and type 0 only the first.
        return InputSystem.inputSystem.controllers.Select(c => c.activeSelf).ToArray();
    }

    [Fact]
    public void StartShowsCarsOrTheMenuAfterMenuBack()
    {
        // A fresh start lands in the HOME state, having asked the platform once for GameStart()
        // and opened the cars view.
        Assert.Equal(GameState.HOME, GameMgr.Instance.GameState);
        Assert.Equal(1, Asked("GameStart()"));
        Assert.True(Open<CarsViewPresenter>());
        // Reloading the first build scene with menuBack set shows the menu instead of the cars,
        // and puts a stopped clock back to 1.
        GameMgr.Instance.menuBack = true;
        Time.timeScale = 0;
        SceneManager.LoadScene(0);
        // The scene load only takes effect when a frame ends, so a pass of zero seconds is needed
        // before checking.
        PlayerLoop.Pass(0);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Open<MenuViewPresenter>());
        Assert.False(Open<CarsViewPresenter>());
    }

    [Fact]
    public void CarsNextOpensTheMapScreenAndBackTheMenu()
    {
        Do("btnNext");
        // The map screen shows the player's 300 coins and the two map prices, 0 and 500; only the
        // second map has its lock button.
        Assert.Equal(new[] { "300", "0", "500" }, Texts("txtPlayerCoin", "txtMapPrice0", "txtMapPrice1"));
        Assert.True(Shown("btnLocked1") && !Shown("btnLocked0"));
        // The promotion view opens together with the map screen on this first visit.
        Assert.True(Open<PopularizeViewPresenter>());
        // The first Back returns to the cars view and the second leaves it for the menu, setting
        // menuBack.
        Do("btnBack", "btnBack");
        Assert.True(Open<MenuViewPresenter>() && !Open<CarsViewPresenter>());
        Assert.True(GameMgr.Instance.menuBack);
    }

    [Fact]
    public void LockedMapIsRefusedAndUnlockedOneChosen()
    {
        Do("btnNext", "btnMap1");
        // The locked second map is refused with the message UnLocked and the first map stays
        // current.
        Assert.Equal("UnLocked", Text("txtMessage"));
        Assert.Same(maps.mapList[0], maps.currentMap);
        // Clearing the lock by hand lets the same press choose the map, and the highlight image
        // moves onto its button.
        maps.mapList[1].Locked = false;
        Do("btnMap1");
        Assert.Same(maps.mapList[1], maps.currentMap);
        Assert.Equal(Game.Shown<Button>("btnMap1").transform.position, Game.Shown<Image>("imgMapbg").transform.position);
    }

    [Fact]
    public void UnlockSpendsThePriceOnlyWithEnoughCoins()
    {
        Do("btnNext", "btnLocked1");
        // With 300 coins the 500 price is refused and no coins are spent.
        Assert.Equal("NOT Enough Coins", Text("txtMessage"));
        Assert.Equal(300, player.Coins);
        // With 700 coins the unlock costs 500, leaving 200 in the player and on the label; the map
        // unlocks, its lock button hides and it becomes current.
        player.Coins = 700;
        Do("btnLocked1");
        Assert.Equal("200", Text("txtPlayerCoin"));
        Assert.Equal(200, player.Coins);
        Assert.False(maps.mapList[1].Locked || Shown("btnLocked1"));
        Assert.Same(maps.mapList[1], maps.currentMap);
    }

    [Fact]
    public void ModeScreenShowsScoresAndSetsTheType()
    {
        player.Score0 = 10;
        player.Score1 = 20;
        player.Score2 = 30;
        // The second Next opens the mode screen, which shows the three scores in order; btnType2
        // picks Timer, turns police off and moves the mode highlight onto that button.
        Do("btnNext", "btnNext", "btnType2");
        Assert.Equal(new[] { "10", "20", "30" }, Texts("txtTypeScore0", "txtTypeScore1", "txtTypeScore2"));
        Assert.Equal(Map.Type.Timer, maps.currentMap.type);
        Assert.False(GameMgr.Instance.police);
        Assert.Equal(Game.Shown<Button>("btnType2").transform.position, Game.Shown<Image>("imgMapbg2").transform.position);
        // btnType0 picks mode One and turns police on.
        Do("btnType0");
        Assert.Equal(Map.Type.One, maps.currentMap.type);
        Assert.True(GameMgr.Instance.police);
        // btnBack1 returns from the mode screen to the map screen.
        Do("btnBack1");
        Assert.True(Shown("btnMap0") && !Shown("btnType0"));
        // Playing after picking btnType1 leaves police off.
        Do("btnNext", "btnType1", "btnPlay");
        Assert.False(GameMgr.Instance.police);
    }

    [Fact]
    public void PlayLoadsTheRaceOfTheCurrentMap()
    {
        Do("btnNext", "btnNext");
        // Held before btnPlay, so the check reads this screen's loading object whatever the
        // presenter holds after the race scene loads.
        GameObject load = MapViewPresenter.Instance.load;
        Do("btnPlay");
        // Play with no mode picked and the first map current has police on, shows the loading
        // object, asks the platform once for LoadGame() and loads the scene Play1.
        Assert.True(GameMgr.Instance.police && load.activeSelf);
        Assert.Equal(1, Asked("LoadGame()"));
        Assert.Equal("Play1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BackFromTheMapScreenShowsTheCars()
    {
        Do("btnNext", "btnBack");
        // Back from the map screen closes it and the promotion view and shows the car container
        // and the cars view again.
        Assert.False(Open<MapViewPresenter>() || Open<PopularizeViewPresenter>());
        Assert.True(MapViewPresenter.Instance.carContatiner.activeSelf && Open<CarsViewPresenter>());
    }

    [Fact]
    public void SettingsShowAndChangeSoundMirrorsAndChoices()
    {
        // Set before opening the settings, so the camera dropdown shows 3.
        SetManager.Instance.CameraType = 3;
        // From the menu, btnSet opens the settings, showing sound ON and mirrors OFF at first.
        Do("btnBack", "btnSet");
        Assert.Equal(new[] { "ON", "OFF" }, Texts("txtSound", "txtMirrors"));
        Assert.Equal(3, Game.Shown<Dropdown>("dropCamera").value);
        // One press mutes: the label turns OFF, the icon takes the sprite named off and the music
        // stops.
        Do("btnSound");
        Assert.Equal("OFF", Text("txtSound"));
        Assert.Equal("off", Game.Shown<Image>("imgSound").sprite.name);
        Assert.False(SoundManager.Instance.musicSource.isPlaying);
        // A second press unmutes and restarts the music; the dropdown lines store their values 2
        // and 1 as camera and control type.
        Do("btnSound", "btnMirrors", "dropCamera 2", "dropControl 1");
        Assert.True(SoundManager.Instance.musicSource.isPlaying);
        Assert.Equal("ON", Text("txtMirrors"));
        Assert.True(SetManager.Instance.UseMirrors && !SetManager.Instance.SoundMute);
        Assert.Equal(new[] { 2, 1 }, new[] { SetManager.Instance.CameraType, SetManager.Instance.ControlType });
        // Closing the settings returns to the cars view.
        Do("btnClose");
        Assert.True(!Open<SetViewPresenter>() && Open<CarsViewPresenter>());
    }

    [Fact]
    public void MoreShowsGamesAndExitAsksToQuit()
    {
        // btnMore opens the share view titled MORE with no Yes button; btnLeft and btnRight each
        // open one store page.
        Do("btnBack", "btnMore", "btnLeft");
        Assert.Equal("MORE", Text("txtTitle"));
        Assert.False(Shown("btnYes"));
        Assert.Equal(1, Asked("OpenDownload(com.crazy.racing.drift.dorberex)"));
        Do("btnRight", "btnClose");
        Assert.Equal(1, Asked("OpenDownload(com.speed.storm.wild.speed.dorberex)"));
        Assert.False(Open<ShareViewPresenter>());
        // btnExit reuses the view titled QUIT and asks the platform for ExitGame(); No closes it
        // without quitting and Yes quits.
        Do("btnExit");
        Assert.Equal(1, Asked("ExitGame()"));
        Assert.Equal("QUIT", Text("txtTitle"));
        Do("btnNo");
        Assert.False(Open<ShareViewPresenter>() || Application.quit);
        Do("btnExit", "btnYes");
        Assert.True(Application.quit);
    }

    [Fact]
    public void PromotionShowsAGameAtMostThreeTimes()
    {
        // The first entry to the map screen shows the promotion; btnGame3 opens the store page of
        // the promoted game and Close hides the view.
        Do("btnNext", "btnGame3", "btnClose");
        PopularizeViewPresenter promotion = PopularizeViewPresenter.Instance;
        // Listed in the order that promotion.index selects, so the expected page, icon and image
        // all follow whichever game was picked.
        string[] packages = { "com.crazy.racing.drift.dorberex", "com.speed.storm.wild.speed.dorberex", "com.racing.extreme.speed.fast.dorberex" };
        Assert.Equal(1, Asked("OpenDownload(" + packages[promotion.index] + ")"));
        Assert.Same(promotion.icons[promotion.index], promotion.TGIcon.sprite);
        Assert.Same(promotion.xcs[promotion.index], promotion.TGXc.sprite);
        Assert.False(Open<PopularizeViewPresenter>());
        // Each Back and Next re-enters the map screen; the third entry still shows the promotion
        // with the same game's name.
        Do("btnBack", "btnNext", "btnBack", "btnNext");
        Assert.Equal(promotion.tgNane[promotion.index], Text("txtTgName"));
        // The fourth entry no longer shows it.
        Do("btnBack", "btnNext");
        Assert.False(Open<PopularizeViewPresenter>());
    }

    [Fact]
    public void TipShowsTheMessage()
    {
        // UpdateTipMessage writes the given text straight to the tip label.
        TipViewPresenter.Instance.UpdateTipMessage("Hello");
        Assert.Equal("Hello", Text("txtMessage"));
    }

    [Fact]
    public void RateShareAndStorePagesAskThePlatform()
    {
        // From the menu: rate, share and two game buttons; then btnPlay goes to the cars, two Next
        // and Play start a race, the over line hands six figures to the game-over screen, Cancel
        // shows the results and btnTG opens the promoted page.
        Do("btnBack", "btnRate", "btnShare", "btnGame2", "btnGame1", "btnPlay", "btnNext", "btnNext", "btnPlay", "over 1 2 3 4 5 6", "btnCancel", "btnTG");
        Assert.Equal(1, Asked("RateGame()"));
        Assert.Equal(1, Asked("ShareOther()"));
        // Across btnGame2, btnGame1 and btnTG the drift page is asked twice and the storm page
        // once.
        Assert.Equal(1, Asked("OpenDownload(com.speed.storm.wild.speed.dorberex)"));
        Assert.Equal(2, Asked("OpenDownload(com.crazy.racing.drift.dorberex)"));
    }

    [Theory]
    [InlineData("btnRank", "ShowLeaderboardsRequested({0}, 1)")]
    [InlineData("btnLevel", "ShowAchievementsRequested({0})")]
    public void MenuSendsTheBestScoreAndTheRaceTheModesScore(string button, string call)
    {
        // In the menu the best of the three scores is sent: max(5, 9, 7) is 9, and after Score2
        // becomes 12 it is 12.
        player.Score0 = 5;
        player.Score1 = 9;
        player.Score2 = 7;
        Do("btnBack", button);
        // Asked matches the full text, so the later count for 12 ignores this call with 9.
        Assert.Equal(1, Asked(string.Format(call, 9)));
        player.Score2 = 12;
        Do(button);
        Assert.Equal(1, Asked(string.Format(call, 12)));
        // In a race with no mode picked, pause sends mode One's score, Score0 = 5, rather than the
        // best; the game-over screen after Cancel sends the same 5 again.
        Do("btnPlay", "btnNext", "btnNext", "btnPlay", "btnPause", button);
        Assert.Equal(1, Asked(string.Format(call, 5)));
        Do("btnResume", "over 1 2 3 4 5 6", "btnCancel", button);
        Assert.Equal(2, Asked(string.Format(call, 5)));
    }

    [Theory]
    [InlineData(Map.Type.One, 5)]
    [InlineData(Map.Type.Two, 9)]
    [InlineData(Map.Type.Timer, 7)]
    [InlineData(Map.Type.No, -1)]
    public void OverScoreIsTheCurrentModesScore(Map.Type type, int score)
    {
        player.Score0 = 5;
        player.Score1 = 9;
        player.Score2 = 7;
        Do("btnNext", "btnNext", "btnPlay");
        // Set after the race starts, the current map's mode picks the score: One gives Score0, Two
        // Score1, Timer Score2, and No gives -1.
        maps.currentMap.type = type;
        Assert.Equal(score, OverViewPresenter.Instance.Score());
    }

    [Fact]
    public void FreeCoinsRewardThePlayerAndTheCoinLabelFollows()
    {
        // btnGetFree asks for a rewarded video; the platform answers that it was watched, so
        // FreeCoins are added and the coin label follows at once.
        Do("btnNext", "btnGetFree");
        Assert.Equal(1, Asked("ShowRewardedVideo()"));
        Assert.Equal((300 + GameManager.FreeCoins).ToString(), Text("txtPlayerCoin"));
        // btnFree on the game-over screen grants FreeCoins again, for 300 plus twice FreeCoins in
        // all.
        Do("btnNext", "btnPlay", "over 1 2 3 4 5 6", "btnCancel", "btnFree");
        Assert.Equal(300 + 2 * GameManager.FreeCoins, player.Coins);
    }

    [Fact]
    public void ClickSoundIsSilentWhenMuted()
    {
        Do("btnNext");
        // A button press plays the clip named click.
        Assert.Contains("audio: click", output.ToString());
        Clear();
        // With SoundMute set, the next press prints no click.
        SetManager.Instance.SoundMute = true;
        Do("btnBack");
        Assert.DoesNotContain("audio: click", output.ToString());
    }

    [Fact]
    public void RaceStartAppliesTheGaragesChoices()
    {
        // Choices stored in the settings before the race: camera 2, control 2 and mirrors on.
        SetManager.Instance.CameraType = 2;
        SetManager.Instance.ControlType = 2;
        SetManager.Instance.UseMirrors = true;
        Do("btnNext", "btnNext", "btnPlay");
        Assert.True(Open<GameViewPresenter>());
        // At race start the main camera sits under the mount named Mount2 and that index is kept;
        // only the third controller is active, wheel control is on and the car's mirrors show.
        Assert.Equal("Mount2", Camera.main.transform.parent.name);
        Assert.Equal(2, GameMgr.Instance.currentCameraParentIndex);
        Assert.Equal(new[] { false, false, true }, Controllers());
        Assert.True(Car().wheelControl && Car().mirrors.activeSelf);
    }

    [Fact]
    public void PauseStopsTimeAndShowsTheRaceFigures()
    {
        SetManager.Instance.ControlType = 1;
        // The race line sets score 1200, distance 3.456, misses 2 and top speed 87.25, which pause
        // shows with one decimal and units.
        Do("btnNext", "btnNext", "btnPlay", "race 1200 3.456 2 87.25", "btnPause");
        // Pause stops time, enters PAUSE, asks GamePause() once, shows control type 1 in its
        // dropdown, disables the music source and hides the HUD.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(GameState.PAUSE, GameMgr.Instance.GameState);
        Assert.Equal(1, Asked("GamePause()"));
        Assert.Equal(new[] { "1200", "3.5KM", "2", "87.3SEC" }, Texts("txtScore", "txtDistance", "txtMiss", "txtHightSpeed"));
        Assert.Equal(1, PauseViewPresenter.Instance.dropControl.value);
        Assert.False(SoundManager.Instance.musicSource.enabled || Open<GameViewPresenter>());
    }

    [Fact]
    public void ResumeRunsTimeAndSoundsAgain()
    {
        Do("btnNext", "btnNext", "btnPlay", "btnPause", "btnResume");
        // Resume restores time to 1, swaps the pause view for the HUD, and re-enables and restarts
        // the music.
        Assert.Equal(1, Time.timeScale);
        Assert.True(!Open<PauseViewPresenter>() && Open<GameViewPresenter>());
        Assert.True(SoundManager.Instance.musicSource.enabled && SoundManager.Instance.musicSource.isPlaying);
    }

    [Fact]
    public void PauseSettingsMoveTheCameraAndSwitchControllers()
    {
        // btnShowSet opens the pause settings and hides Resume; mirrors turn on for the car and
        // sound mutes, with labels On and Off in a case unlike the garage's ON and OFF.
        Do("btnNext", "btnNext", "btnPlay", "btnPause", "btnShowSet", "btnMirrors", "btnSound");
        Assert.False(Shown("btnResume"));
        Assert.True(Car().mirrors.activeSelf && SetManager.Instance.SoundMute);
        Assert.Equal(new[] { "On", "Off" }, Texts("txtMirrors", "txtSound"));
        // The dropdowns apply at once: camera 3 moves the camera under Mount3, and control 2
        // activates only the third controller with wheel control.
        Do("dropCamera 3", "dropControl 2");
        Assert.Equal("Mount3", Camera.main.transform.parent.name);
        Assert.Equal(3, GameMgr.Instance.currentCameraParentIndex);
        Assert.Equal(new[] { false, false, true }, Controllers());
        Assert.True(Car().wheelControl);
        // Control 0 activates only the first controller and turns wheel control off; closing the
        // settings shows Resume again.
        Do("dropControl 0", "btnCloseSet");
        Assert.Equal(new[] { true, false, false }, Controllers());
        Assert.False(Car().wheelControl);
        Assert.True(Shown("btnResume"));
    }

    [Fact]
    public void RestartLoadsTheRaceAnewAndQuitTheGarage()
    {
        Do("btnNext", "btnNext", "btnPlay");
        // Kept to show that Restart reloads Play1 with a new HUD presenter and time running again.
        GameViewPresenter hud = GameViewPresenter.Instance;
        Do("btnPause", "btnRestart");
        Assert.Equal("Play1", SceneManager.GetActiveScene().name);
        Assert.NotSame(hud, GameViewPresenter.Instance);
        Assert.Equal(1, Time.timeScale);
        // Quit returns to the Garage scene and asks the platform for ExitMenu().
        Do("btnPause", "btnQuit");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Asked("ExitMenu()"));
    }

    [Fact]
    public void GameOverShowsTheCrashAfterASecondThenTheResults()
    {
        Do("btnNext", "btnNext", "btnPlay");
        OverViewPresenter over = OverViewPresenter.Instance;
        // Figures in order: score 1200, coins 35, best 1500, distance 3.456, misses 2, top speed
        // 87.26.
        over.UpdateOverInfo(1200, 35, 1500, 3.456f, 2, 87.26f);
        // ShowPanel shows the crash first; Cancel only appears once a full second has passed, 0.5
        // plus 0.5, with time stopped.
        over.ShowPanel();
        PlayerLoop.Pass(0.5f);
        Assert.False(Shown("btnCancel"));
        PlayerLoop.Pass(0.5f);
        Assert.True(Shown("btnCancel"));
        Assert.Equal(0, Time.timeScale);
        // Cancel shows the results, with distance and speed rounded to one decimal.
        Do("btnCancel");
        Assert.Equal(new[] { "1200", "35", "1500", "3.5", "2", "87.3" }, Texts("txtScore", "txtCoins", "txtHightScore", "txtDistance", "txtMiss", "txtHighSpeed"));
        // Restart reloads the race with a new presenter and time at 1; ShowOver then shows Menu
        // directly, stopping time, and Menu returns to the Garage.
        Do("btnRestart");
        Assert.NotSame(over, OverViewPresenter.Instance);
        Assert.Equal(1, Time.timeScale);
        OverViewPresenter.Instance.ShowOver();
        Assert.True(Shown("btnMenu"));
        Assert.Equal(0, Time.timeScale);
        Do("btnMenu");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
    }
}
