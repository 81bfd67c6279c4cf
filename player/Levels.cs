using UnityEngine;

/// <summary>
/// The two levels in build order, made in code in place of Unity's scenes: the main menu and the
/// table with its HUD.
/// </summary>
public static class Levels
{
    public static void Start()
    {
        Engine.Start(("New_mainMenu", MainMenu), ("GamePlay", GamePlay));
    }

    private static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.parent = parent;
        return gameObject;
    }

    /// <summary>
    /// What both levels hold: the main camera with its music, analytics, the click sound, the ad
    /// component and the UI root, which is returned.
    /// </summary>
    private static Transform Common()
    {
        GameObject camera = Make("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        Make("GoogleAnalytics", null, "GoogleAnalytics").AddComponent<GoogleAnalyticsV4>();
        Make("SoundManager").AddComponent<AudioSource>().gameObject.AddComponent<SoundManager>();
        Make("GoogleMobileAds").AddComponent<GoogleMobileAdsImplement>();
        GameObject root = Make("UI Root", null, "UIRoot");
        root.AddComponent<UIRoot>();
        return root.transform;
    }

    private static void MainMenu()
    {
        Transform root = Common();
        GameObject mainMenu = Object.Instantiate(Resources.Load("UI/MainMenu"), Vector3.zero, Quaternion.identity) as GameObject;
        mainMenu.transform.parent = root;
        Make("Share").AddComponent<Share>();
    }

    /// <summary>
    /// The HUD's arrays leave slot 0 empty where its loops start at 1: turn markers for players 1
    /// and 2, and ball icons for balls 1 to 15. The ball-group icons are solids, stripes, the 8.
    /// </summary>
    private static void GamePlay()
    {
        Transform root = Common();
        GamePlay_UIController hud = Make("HUD", root).AddComponent<GamePlay_UIController>();
        hud._shootSpeedSlider = Make("PowerMeter", hud.transform).AddComponent<UISlider>();
        hud.turn_playerNo = new GameObject[3];
        for (int i = 1; i < 3; i++)
        {
            hud.turn_playerNo[i] = Make("Player" + i + "Turn", hud.transform);
            hud.turn_playerNo[i].SetActive(false);
        }
        hud.yourBallsType = new GameObject[3];
        string[] types = { "FullBalls", "StrippedBalls", "Ball_8" };
        for (int i = 0; i < 3; i++)
        {
            hud.yourBallsType[i] = Make(types[i], hud.transform);
            hud.yourBallsType[i].SetActive(false);
        }
        hud._displayBalls = new GameObject[16];
        for (int i = 1; i < 16; i++)
        {
            hud._displayBalls[i] = Make("Ball" + i, hud.transform);
            hud._displayBalls[i].AddComponent<TweenScale>().enabled = false;
        }
        GameObject cue = Make("Cue", null, "Cue");
        cue.AddComponent<MeshRenderer>();
        cue.transform.position = new Vector3(0f, 0f, -1f);
        Make("WhiteBall").AddComponent<Rigidbody>().gameObject.AddComponent<WhiteBall>();
    }
}
