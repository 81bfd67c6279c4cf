/*
 * Each pause-menu button starts BehaveAccordingToNature with a code: 1 resumes, 2 replays and 3
 * goes home. The coroutine plays the click, holds the static GamePlay_UIController.isPaused flag
 * and waits 0.3 s. It then sets Time.timeScale back to 1 and either destroys the pause menu or
 * loads a scene. Replay and Home first show an interstitial when Start found an ads component, and
 * they log a screen and an event to analytics.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Pause-menu buttons. Each press plays the click sound and, after a short real-time delay, resumes,
/// reloads the level or returns to the main menu, then clears the shared pause flag.
/// </summary>
public class CommanScripts : MonoBehaviour
{
    /// <summary>
    /// Play_ClickBtn finds this on the first click. It stays null when no SoundManager exists, and
    /// clicks are then silent.
    /// </summary>
    private SoundManager _soundManger;
    public GoogleAnalyticsV4 ref_GoogleAnalyticsV4;
    public GoogleMobileAdsImplement _refGoogleMobileAdsImplement;
    // Use this for initialization
    void Start()
    {
        _refGoogleMobileAdsImplement = FindObjectOfType<GoogleMobileAdsImplement>();
        ref_GoogleAnalyticsV4 = GameObject.FindGameObjectWithTag("GoogleAnalytics").GetComponent<GoogleAnalyticsV4>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    #region Btn_Press
    public void ResumeButtonPressed()
    {
        // Code 1 only resumes play, so no ad or analytics hit is sent for it.
        StartCoroutine(BehaveAccordingToNature(1));
    }
    public void ReplayButtonPressed()
    {
        if (_refGoogleMobileAdsImplement != null)
        {
            _refGoogleMobileAdsImplement.ShowInterstitial();
        }
        StartCoroutine(BehaveAccordingToNature(2));
        // Runs the tag lookup again when Start left the reference unset.
        if (ref_GoogleAnalyticsV4 == null)
        {
            ref_GoogleAnalyticsV4 = GameObject.FindGameObjectWithTag("GoogleAnalytics").GetComponent<GoogleAnalyticsV4>();
        }
        if (ref_GoogleAnalyticsV4 != null)
        {
            ref_GoogleAnalyticsV4.LogScreen("Real Snooker Pool 8 Ball Pro _GamePlay");
            ref_GoogleAnalyticsV4.LogEvent(
                new EventHitBuilder()
                .SetEventCategory("Real Snooker Pool 8 Ball Pro _GamePlay")
                .SetEventAction("Real Snooker Pool 8 Ball Pro _GamePlay"));
        }
    }

    public void HomeButtonPressed()
    {
        if (_refGoogleMobileAdsImplement != null)
        {
            _refGoogleMobileAdsImplement.ShowInterstitial();
        }
        StartCoroutine(BehaveAccordingToNature(3));
        if (ref_GoogleAnalyticsV4 == null)
        {
            ref_GoogleAnalyticsV4 = GameObject.FindGameObjectWithTag("GoogleAnalytics").GetComponent<GoogleAnalyticsV4>();
        }
        if (ref_GoogleAnalyticsV4 != null)
        {
            ref_GoogleAnalyticsV4.LogScreen("Real Snooker Pool 8 Ball Pro _MainMenu");
            ref_GoogleAnalyticsV4.LogEvent(
                new EventHitBuilder()
                .SetEventCategory("Real Snooker Pool 8 Ball Pro _MainMenu")
                .SetEventAction("Real Snooker Pool 8 Ball Pro _MainMenu"));
        }
    }
    #endregion


    #region Play_BtnSound

    private IEnumerator BehaveAccordingToNature(int temp)
    {
        Play_ClickBtn();
        // The flag stays set through the delay so the gameplay controller's Escape handler opens
        // no second pause menu over this one or the loading screen; it is cleared at the end.
        GamePlay_UIController.isPaused = true;
        if (temp == 1)
        {
            yield return new WaitForSeconds(0.3f);
            Time.timeScale = 1;
            // Removes the pause menu found by its tag, and play continues in the current scene.
            Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
        }
        if (temp == 2)
        {
            // The loading screen is created before the wait, so it is on screen during the 0.3 s
            // and while the level loads.
            LoadLoadingScreen();
            yield return new WaitForSeconds(0.3f);
            Time.timeScale = 1;
            // Reloads the scene that is open now, by its build index, which restarts the match.
            Application.LoadLevel(Application.loadedLevel);
        }
        if (temp == 3)
        {
            LoadLoadingScreen();
            yield return new WaitForSeconds(0.3f);
            Time.timeScale = 1;
            Application.LoadLevel("New_mainMenu");
        }
        // The coroutine reaches this line straight after LoadLevel returns, because it does not
        // stop there. GamePlay_UIController.Start also clears the flag when the reloaded scene
        // starts.
        GamePlay_UIController.isPaused = false;
    }
    private void LoadLoadingScreen()
    {
        // Loads the prefab from Resources and parents it to the object tagged UIRoot. It then
        // resets the local scale and position, so it sits at the UI root's origin at unit scale
        // whatever the spawn point was.
        GameObject LoadingScreen = Instantiate(Resources.Load("UI/LoadingScreen"), Vector3.zero, Quaternion.identity) as GameObject;
        LoadingScreen.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        LoadingScreen.transform.localScale = Vector3.one;
        LoadingScreen.transform.localPosition = Vector3.zero;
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
    #endregion
}
