/*
 * Sets up and drives the main menu. Start gives the Music and Sound preferences a default of 1,
 * applies Music to the main camera's audio volume, starts the analytics session once per run and
 * logs the menu screen. Each button, and Escape, goes through BehaveAccordingToNature, which plays
 * the click and waits 0.2 s. Codes 1 to 3 then swap this menu for another prefab under UIRoot, 4
 * and 5 open a store page, and 6 asks a Share component to share. Play, Exit and Escape first show
 * an interstitial when an ads component exists.
 */
using UnityEngine;
using System.Collections;

public class MainMenuUI : MonoBehaviour
{
    private SoundManager _soundManger;
    public GoogleAnalyticsV4 ref_GoogleAnalyticsV4;
    public GoogleMobileAdsImplement _refGoogleMobileAdsImplement;
    // Use this for initialization
    public static bool isgoogleAnalytics = false;
    void Start()
    {

        if (_soundManger == null)
        {
            if (FindObjectOfType<SoundManager>())
            {
                _soundManger = FindObjectOfType<SoundManager>();
            }
        }
        // Keys are written only when missing, so a choice saved earlier is kept.
        if (!PlayerPrefs.HasKey("Music"))
        {
            PlayerPrefs.SetInt("Music", 1);
        }
        if (!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetInt("Sound", 1);
        }
        // The int preference becomes the volume, and the default of 1 means full volume.
        Camera.main.audio.volume = PlayerPrefs.GetInt("Music");
        if (ref_GoogleAnalyticsV4 == null)
        {
            ref_GoogleAnalyticsV4 = GameObject.FindGameObjectWithTag("GoogleAnalytics").GetComponent<GoogleAnalyticsV4>();
        }

        if (isgoogleAnalytics == false)
        {
            ref_GoogleAnalyticsV4.StartSession();
            isgoogleAnalytics = true;
        }

        if (ref_GoogleAnalyticsV4 != null)
        {
            ref_GoogleAnalyticsV4.LogScreen("Real Snooker Pool 8 Ball Pro _MainMenu");
            ref_GoogleAnalyticsV4.LogEvent(
                new EventHitBuilder()
                .SetEventCategory("Real Snooker Pool 8 Ball Pro _MainMenu")
                .SetEventAction("Real Snooker Pool 8 Ball Pro _MainMenu"));
        }

        // This may stay null, and every ad call below checks for that.
        _refGoogleMobileAdsImplement = FindObjectOfType<GoogleMobileAdsImplement>();
    }


    private void Play_ClickBtn()
    {
        if (_soundManger == null)
        {
            if (FindObjectOfType<SoundManager>())
            {
                _soundManger = FindObjectOfType<SoundManager>();
            }
        }
        if (_soundManger != null)
        {
            _soundManger.Btn_Click();
        }
    }
    #region Btn_Press

    /// <summary>
    /// Code 1 shows the mode selection menu in place of this one.
    /// </summary>
    public void Btn_Play()
    {
        if (_refGoogleMobileAdsImplement != null)
        {
            _refGoogleMobileAdsImplement.ShowInterstitial();
        }
        StartCoroutine(BehaveAccordingToNature(1));
    }

    /// <summary>
    /// Code 2 opens the settings menu, and no ad is shown for it.
    /// </summary>
    public void Btn_Settings()
    {
        StartCoroutine(BehaveAccordingToNature(2));
    }

    public void Btn_Exit()
    {
        if (_refGoogleMobileAdsImplement != null)
        {
            _refGoogleMobileAdsImplement.ShowInterstitial();
        }
        StartCoroutine(BehaveAccordingToNature(3));
        // The analytics hit is sent straight away, while the coroutine is still in its 0.2 s wait.
        if (ref_GoogleAnalyticsV4 != null)
        {
            ref_GoogleAnalyticsV4.LogScreen("Real Snooker Pool 8 Ball Pro _ExitMenu");
            ref_GoogleAnalyticsV4.LogEvent(
                new EventHitBuilder()
                .SetEventCategory("Real Snooker Pool 8 Ball Pro _ExitMenu")
                .SetEventAction("Real Snooker Pool 8 Ball Pro _ExitMenu"));
        }




    }

    public void Btn_RateUs()
    {
        StartCoroutine(BehaveAccordingToNature(4));
    }
    public void Btn_MoreGames()
    {
        StartCoroutine(BehaveAccordingToNature(5));
    }
    public void Btn_Share()
    {
        StartCoroutine(BehaveAccordingToNature(6));
    }
    #endregion


    // Update is called once per frame
    void Update()
    {
        // Escape runs the same steps as the Exit button and leads to the exit confirmation menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (_refGoogleMobileAdsImplement != null)
            {
                _refGoogleMobileAdsImplement.ShowInterstitial();
            }
            if (ref_GoogleAnalyticsV4 != null)
            {
                ref_GoogleAnalyticsV4.LogScreen("Real Snooker Pool 8 Ball Pro _ExitMenu");
                ref_GoogleAnalyticsV4.LogEvent(
                    new EventHitBuilder()
                    .SetEventCategory("Real Snooker Pool 8 Ball Pro _ExitMenu")
                    .SetEventAction("Real Snooker Pool 8 Ball Pro _ExitMenu"));
            }
            StartCoroutine(BehaveAccordingToNature(3));
        }
    }

    private IEnumerator BehaveAccordingToNature(int temp)
    {
        Play_ClickBtn();
        if (temp == 1)
        {
            yield return new WaitForSeconds(0.2f);
            // For codes 1 to 3 the next menu is built and parented before this menu is destroyed.
            // Assets that nothing uses any more are then released.
            GameObject modeSelection = Instantiate(Resources.Load("UI/ModeSelection"), Vector3.zero, Quaternion.identity) as GameObject;
            modeSelection.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
            modeSelection.transform.localScale = Vector3.one;
            modeSelection.transform.localPosition = Vector3.zero;
            Destroy(this.gameObject);
            Resources.UnloadUnusedAssets();
        }
        if (temp == 2)
        {
            yield return new WaitForSeconds(0.2f);
            GameObject settingsmenu = Instantiate(Resources.Load("UI/SettingMenu"), Vector3.zero, Quaternion.identity) as GameObject;
            settingsmenu.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
            settingsmenu.transform.localScale = Vector3.one;
            settingsmenu.transform.localPosition = Vector3.zero;
            Destroy(this.gameObject);
            Resources.UnloadUnusedAssets();
        }
        if (temp == 3)
        {
            yield return new WaitForSeconds(0.2f);
            GameObject exitMenu = Instantiate(Resources.Load("UI/ExitMenu"), Vector3.zero, Quaternion.identity) as GameObject;
            exitMenu.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
            exitMenu.transform.localScale = Vector3.one;
            exitMenu.transform.localPosition = Vector3.zero;
            Destroy(this.gameObject);
            Resources.UnloadUnusedAssets();
        }
        if (temp == 4)
        {
            yield return new WaitForSeconds(0.2f);
            // Opens this game's store listing.
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.real.snooker.pool.eight.ball.pro");
        }
        if (temp == 5)
        {
            yield return new WaitForSeconds(0.2f);
            // Opens the developer's store page.
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
        }
        if (temp == 6)
        {
            yield return new WaitForSeconds(0.2f);
            if (FindObjectOfType<Share>())
            {
                // With DontRequireReceiver, SendMessage raises no error when the Share object has
                // no CallToShareMethod. When no Share object exists, nothing happens.
                FindObjectOfType<Share>().SendMessage("CallToShareMethod", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
