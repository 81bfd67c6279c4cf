/*
 * Drives the game by feeding lines to Program.Do and checking what it prints, the PlayerPrefs,
 * static flags and the screens under the UI root. A line can be a button name, "esc", "wait N" in
 * seconds, or a method name with an argument. Output captures the console around a call, Type runs
 * a sequence of lines through it, and Game clicks from a fresh start into a one- or two-player
 * game and returns the HUD controller. Each test starts the program again, but static engine state
 * carries over between tests, so they must run one at a time. Many tests split a wait just before
 * and just after a delay to pin down when a step happens.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each of the game's flows, typed into the player as a player would type it.</summary>
public class GameTests
{
    /// <summary>
    /// Prefix of every analytics screen line; tests append the screen's name, such as "_MainMenu".
    /// </summary>
    private const string Screen = "Analytics: screen Real Snooker Pool 8 Ball Pro ";

    /// <summary>What the program printed while it ran.</summary>
    private static string Output(Action action)
    {
        // The previous writer is kept so the finally block can restore it even if the action
        // throws; otherwise later output would go into a discarded StringWriter.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// Each line goes to Program.Do in order, and the text returned is everything those lines
    /// printed together.
    /// </summary>
    private static string Type(params string[] lines) => Output(() => Array.ForEach(lines, Program.Do));

    private static GamePlay_UIController Game(bool onePlayer)
    {
        // The start-up output is discarded; each 0.2 s wait covers the fifth-of-a-second delay
        // before the next screen appears.
        Output(Program.Start);
        Type("Btn_Play", "wait 0.2", onePlayer ? "Btn_OnePlayer" : "Btn_TwoPlayer", "wait 0.2");
        return UnityEngine.Object.FindObjectOfType<GamePlay_UIController>();
    }

    /// <summary>The screens under the UI root.</summary>
    private static string Screens()
    {
        // Returns the names of the root's direct children in order, for example "HUD
        // PauseMenu(Clone)".
        Transform root = GameObject.FindGameObjectWithTag("UIRoot").transform;
        return string.Join(" ", Enumerable.Range(0, root.childCount).Select(i => root.GetChild(i).name));
    }

    /// <summary>
    /// Gives one character per object from its own active flag, so with only the second of two
    /// markers on, the result is "-+".
    /// </summary>
    private static string Shown(params GameObject[] objects) => string.Concat(objects.Select(o => o.activeSelf ? "+" : "-"));

    [Fact]
    public void MainMenuSetsFirstRunDefaultsStartsOneSessionAndLogsItsScreen()
    {
        // Clearing the prefs makes this a first run, so Music and Sound should come back as 1.
        PlayerPrefs.DeleteAll();
        MainMenuUI.isgoogleAnalytics = false;
        string output = Output(Program.Start);
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(1f, Camera.main.audio.volume);
        Assert.Contains("Analytics: session started", output);
        Assert.Contains(Screen + "_MainMenu", output);
        // Music is switched off before going back to the menu, so a volume of 0 shows the menu
        // reads the pref each time it opens.
        PlayerPrefs.SetInt("Music", 0);
        output = Type("Btn_Exit", "wait 0.2", "Btn_No", "wait 0.02");
        Assert.Equal(0f, Camera.main.audio.volume);
        // Returning to the menu logs the screen again but must not start a second session.
        Assert.DoesNotContain("session started", output);
        Assert.Contains(Screen + "_MainMenu", output);
        // With Sound at 0, opening Settings prints no click; Sound is set back to 1 afterwards
        // because prefs persist into later tests.
        PlayerPrefs.SetInt("Sound", 0);
        Assert.DoesNotContain("Sound:", Type("Btn_Settings"));
        PlayerPrefs.SetInt("Sound", 1);
    }

    [Fact]
    public void PlayShowsAnInterstitialClicksAndOpensModeSelectionAfterAFifthOfASecond()
    {
        Program.Start();
        // The screen changes between 0.18 s and 0.2 s, and the interstitial line comes directly
        // before the click sound.
        string output = Type("Btn_Play", "wait 0.18");
        Assert.Contains("Ads: interstitial shown\nSound: SoundManager plays", output);
        Assert.Equal("MainMenu(Clone)", Screens());
        Type("wait 0.02");
        Assert.Equal("ModeSelection(Clone)", Screens());
    }

    [Theory]
    [InlineData("Btn_OnePlayer", true)]
    [InlineData("Btn_TwoPlayer", false)]
    public void ModeSelectionSetsThePlayersAndLoadsGamePlay(string button, bool onePlayer)
    {
        Program.Start();
        // The flag starts at the opposite value, so the assertion proves that the button writes
        // it.
        ModeSelection.is_Oneplayer = !onePlayer;
        string output = Type("Btn_Play", "wait 0.2", button, "wait 0.2");
        Assert.Equal(onePlayer, ModeSelection.is_Oneplayer);
        Assert.Contains("Level: GamePlay loaded", output);
    }

    [Fact]
    public void SettingsReplaceTheMainMenu()
    {
        Program.Start();
        Type("Btn_Settings", "wait 0.2");
        Assert.Equal("SettingMenu(Clone)", Screens());
    }

    [Theory]
    [InlineData("Btn_Exit")]
    [InlineData("esc")]
    public void ExitShowsAnInterstitialAndTheExitDialog(string press)
    {
        Program.Start();
        string output = Type(press, "wait 0.2");
        Assert.Contains("Ads: interstitial shown", output);
        Assert.Contains(Screen + "_ExitMenu", output);
        Assert.Equal("ExitMenu(Clone)", Screens());
    }

    [Fact]
    public void RateUsAndMoreGamesOpenTheStoreAndShareOpensTheSheetWhereThereIsOne()
    {
        Program.Start();
        Assert.Contains("Application: open https://play.google.com/store/apps/details?id=", Type("Btn_RateUs", "wait 0.2"));
        Assert.Contains("Application: open https://play.google.com/store/apps/developer?id=", Type("Btn_MoreGames", "wait 0.2"));
        Assert.Contains("Share: share sheet opened", Type("Btn_Share", "wait 0.2"));
        // Once the Share object is gone, Btn_Share must print nothing at all.
        UnityEngine.Object.Destroy(UnityEngine.Object.FindObjectOfType<Share>().gameObject);
        Assert.DoesNotContain("Share:", Type("Btn_Share", "wait 0.2"));
    }

    [Theory]
    [InlineData("Btn_Yes", "ExitMenu(Clone)")]
    [InlineData("Btn_No", "MainMenu(Clone)")]
    [InlineData("esc", "MainMenu(Clone)")]
    [InlineData("HotGame_1", "ExitMenu(Clone)")]
    [InlineData("HotGame_2", "ExitMenu(Clone)")]
    [InlineData("HotGame_3", "ExitMenu(Clone)")]
    public void ExitDialogQuitsOnYesGoesBackOnNoOrEscapeAndOtherwiseOnlyClicks(string press, string screens)
    {
        Program.Start();
        Type("Btn_Exit", "wait 0.2");
        string output = Type(press, "wait 0.2");
        // Every press starts with a click; only Btn_Yes logs a quit, and only No or escape leave
        // the exit dialog.
        Assert.StartsWith("Sound: SoundManager plays", output);
        Assert.Equal(press == "Btn_Yes", output.Contains("Application: quit"));
        Assert.Equal(screens, Screens());
    }

    [Fact]
    public void TurnMarkersShowOnlyThePlayerWhoseTurnItIs()
    {
        GamePlay_UIController hud = Game(false);
        // Turn markers are indexed from 1, one for each player.
        Type("DisplayPlayerNumberTurn 2");
        Assert.Equal("-+", Shown(hud.turn_playerNo[1], hud.turn_playerNo[2]));
        Type("DisplayPlayerNumberTurn 1");
        Assert.Equal("+-", Shown(hud.turn_playerNo[1], hud.turn_playerNo[2]));
        Type("HidePlayerNumberTurn");
        Assert.Equal("--", Shown(hud.turn_playerNo[1], hud.turn_playerNo[2]));
    }

    [Fact]
    public void BallIconTweensAndHidesAfterASecondUntilAllAreShownAgain()
    {
        GamePlay_UIController hud = Game(false);
        // At 0.98 s the icon is still shown with its scale tween enabled; it hides by 1 s.
        Type("DispalyBarBallsController 5", "wait 0.98");
        Assert.True(hud._displayBalls[5].GetComponent<TweenScale>().enabled);
        Assert.Equal("+", Shown(hud._displayBalls[5]));
        Type("wait 0.02");
        Assert.Equal("-", Shown(hud._displayBalls[5]));
        Type("ResetAllBallsVisible");
        Assert.Equal("+", Shown(hud._displayBalls[5]));
    }

    [Theory]
    [InlineData("YouAreFullBalls", "+--")]
    [InlineData("YouAreStrippedBalls", "-+-")]
    [InlineData("LastBall_8_Ball", "--+")]
    public void BallGroupShowsJustItsIconUntilAllAreDisabled(string method, string shown)
    {
        GamePlay_UIController hud = Game(false);
        Type(method);
        Assert.Equal(shown, Shown(hud.yourBallsType));
        Type("DisableAllTypes");
        Assert.Equal("---", Shown(hud.yourBallsType));
    }

    [Theory]
    [InlineData("PauseBtnPressed")]
    [InlineData("esc")]
    public void PauseOpensOnePauseMenuUnderTheUIRoot(string press)
    {
        Game(false);
        // A second escape while paused must neither log the pause screen again nor add another
        // pause menu.
        string output = Type(press, "esc");
        Assert.True(GamePlay_UIController.isPaused);
        Assert.Single(Regex.Matches(output, Screen + "_GamePaused"));
        Assert.Equal("HUD PauseMenu(Clone)", Screens());
    }

    [Fact]
    public void ResumeClicksUnpausesAndRemovesThePauseMenuAfterItsDelay()
    {
        Game(false);
        Type("PauseBtnPressed");
        // The pause menu is still there at 0.26 s and gone by 0.28 s, and the escape pressed
        // during that delay does not reopen it.
        Assert.StartsWith("Sound: SoundManager plays", Type("ResumeButtonPressed", "esc", "wait 0.26"));
        Assert.Equal("HUD PauseMenu(Clone)", Screens());
        Type("wait 0.02");
        Assert.False(GamePlay_UIController.isPaused);
        // Unpausing also restores normal time.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("HUD", Screens());
    }

    [Theory]
    [InlineData("PauseBtnPressed", "ReplayButtonPressed", "_GamePlay", "GamePlay")]
    [InlineData("GameOverUI", "ReplayButtonPressed", "_GamePlay", "GamePlay")]
    [InlineData("PauseBtnPressed", "HomeButtonPressed", "_MainMenu", "New_mainMenu")]
    public void ReplayAndHomeShowAnInterstitialAndTheLoadingScreenThenLoadTheirLevel(string menu, string button, string screen, string level)
    {
        Game(false);
        Type(menu);
        // The loading screen is the last child until the delay ends; the level loads only in the
        // following 0.02 s.
        string output = Type(button, "esc", "wait 0.26");
        Assert.Contains("Ads: interstitial shown", output);
        Assert.Contains(Screen + screen, output);
        Assert.EndsWith("LoadingScreen(Clone)", Screens());
        Assert.Contains("Level: " + level + " loaded", Type("wait 0.02"));
    }

    [Fact]
    public void ShootSwingsTheMeterStrikesTwiceWithItsStrengthAndBringsTheCueBackOnceTheBallRests()
    {
        GamePlay_UIController hud = Game(false);
        WhiteBall ball = UnityEngine.Object.FindObjectOfType<WhiteBall>();
        GameObject cue = GameObject.FindGameObjectWithTag("Cue");
        Rigidbody body = ball.GetComponent<Rigidbody>();
        // The first held frame turns the meter upward; it then rises 0.02 a frame, and the cue is
        // drawn back 0.15 from where it rests at z -1.
        Type("ShootBtnPressed", "wait 0.6");
        // 0.58 is 29 rises of 0.02, and the slider shows the meter divided by 1.5; the strike
        // strength lags one step behind at 0.56 × 450 = 252.
        Assert.Equal(0.58f / 1.5f, hud._shootSpeedSlider.value, 3);
        Assert.Equal(Mathf.RoundToInt(0.56f * 450), ball.cuestr);
        Assert.Equal(-1.15f, cue.transform.position.z, 3);
        Type("wait 0.94");
        // After about a second and a half the meter is full, and it then starts falling, so the
        // cue comes forward again.
        Assert.Equal(1f, hud._shootSpeedSlider.value);
        Type("wait 0.2");
        Assert.Equal(1.34f / 1.5f, hud._shootSpeedSlider.value, 3);
        Assert.Equal(-0.85f, cue.transform.position.z, 3);
        Type("ShootBtnReleased");
        float strength = ball.cuestr;
        // Releasing hides the cue and strikes at the strength the meter had reached.
        Assert.False(cue.GetComponent<MeshRenderer>().enabled);
        // The ball is struck away from the cue, along z, at strength × 0.02 in the stand-in's physics.
        Assert.Equal(strength * 0.02f, body.velocity.z, 3);
        Assert.Equal(strength * 0.02f, body.velocity.magnitude, 3);
        // The ball is slower at 0.08 s and faster again by 0.1 s, which shows the second strike.
        Type("wait 0.08");
        Assert.True(body.velocity.magnitude < strength * 0.02f);
        Type("wait 0.02");
        Assert.True(body.velocity.magnitude > strength * 0.02f);
        // Pressing shoot while the ball is still moving leaves the meter at 0.
        Type("ShootBtnPressed", "wait 0.5");
        Assert.Equal(0f, hud._shootSpeedSlider.value);
        // Once the ball rests, the cue is shown again one unit behind it in z.
        Type("wait 10");
        Assert.Equal(0f, body.velocity.magnitude);
        Assert.True(cue.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(ball.transform.position.z - 1f, cue.transform.position.z, 3);
    }

    [Theory]
    [InlineData("FoulPopUp", "FoulPopUp(Clone)")]
    [InlineData("BallInHandPopUp", "BallsInHandPopUp(Clone)")]
    public void PopUpOpensCentredUnderTheUIRoot(string method, string popUp)
    {
        Game(false);
        Type(method);
        Assert.Equal("HUD " + popUp, Screens());
        // Child 1 is the pop-up, and a local position of zero means it is centred on the root.
        Assert.Equal(0f, GameObject.FindGameObjectWithTag("UIRoot").transform.GetChild(1).localPosition.magnitude);
    }

    [Theory]
    [InlineData(false, "HUD WiningStatus(Clone)")]
    [InlineData(true, "HUD")]
    public void WinShowsTheWinnerWithTwoPlayersThenTheGameOverMenu(bool onePlayer, string screens)
    {
        Game(onePlayer);
        // With two players, the winner banner stays until about 1.3 s and shows only the winner's
        // half; with one player, no banner appears.
        Type("WiningPlayerStatus 2", "wait 1.24");
        Assert.Equal(screens, Screens());
        if (!onePlayer)
        {
            Transform banner = GameObject.FindGameObjectWithTag("UIRoot").transform.GetChild(1);
            Assert.Equal("-+", Shown(banner.GetChild(0).gameObject, banner.GetChild(1).gameObject));
        }
        Type("wait 0.06");
        Assert.Equal("HUD", Screens());
        // The game-over screen is logged and its menu opens 0.02 s after the banner goes.
        Assert.Contains(Screen + "_GameOver", Type("wait 0.02"));
        Assert.Equal("HUD GameOverMenu(Clone)", Screens());
    }
}
