/*
 * Runs the in-match HUD: the turn and ball-group indicators, the row of potted-ball icons, the
 * pause menu and the shot-power meter. It also shows the foul, ball-in-hand, winner and game-over
 * popups. The meter works with WhiteBall: while the shoot button is held, Update swings sliderVal
 * between 0 and 1.5 and writes the matching strength into WhiteBall.cuestr. Releasing the button
 * fires the shot twice, 0.1 s apart. The static isPaused flag is shared with the pause-menu
 * buttons so that Escape cannot stack a second pause menu. Every popup is loaded from Resources
 * and parented under the UIRoot object.
 */
using UnityEngine;
using System.Collections;

public class GamePlay_UIController : MonoBehaviour
{
    /// <summary>
    /// Shows sliderVal scaled to 0..1, by dividing it by 1.5 each frame.
    /// </summary>
    public UISlider _shootSpeedSlider;
    /// <summary>
    /// True from ShootBtnPressed until ShootBtnReleased. While it is true, Update moves the power
    /// meter.
    /// </summary>
    private bool isBtnPressed;
    /// <summary>
    /// Direction of the meter. It starts false, so with sliderVal at 0 the first held frame only
    /// flips it to true.
    /// </summary>
    private bool isUp;
    private float sliderVal;
    /// <summary>
    /// Indexed by player number. The loops below start at 1, so this class never shows or hides
    /// element 0.
    /// </summary>
    public GameObject[] turn_playerNo;
    /// <summary>
    /// Holds three entries, and each method below leaves at most one of them active: 0 for full
    /// balls, 1 for striped, 2 for the eight ball.
    /// </summary>
    public GameObject[] yourBallsType;
    public GameObject[] _displayBalls;
    /// <summary>
    /// Static, so it outlives a scene reload; Start clears it for each new match.
    /// </summary>
    public static bool isPaused = false;
    public GameObject _cue;
    private WhiteBall _refWhiteBall;
    public GoogleAnalyticsV4 ref_GoogleAnalyticsV4;
    // Use this for initialization
    void Start()
    {
        ref_GoogleAnalyticsV4 = GameObject.FindGameObjectWithTag("GoogleAnalytics").GetComponent<GoogleAnalyticsV4>();
        isPaused = false;
        if (FindObjectOfType<WhiteBall>())
        {
            _refWhiteBall = FindObjectOfType<WhiteBall>();
        }
        _cue = GameObject.FindGameObjectWithTag("Cue");
    }
    /// <summary>
    /// Example: num 2 with four entries turns entry 2 on and entries 1 and 3 off. A num of 0, or
    /// one past the end, hides them all.
    /// </summary>
    public void DisplayPlayerNumberTurn(int num)
    {
        for (int i = 1; i < turn_playerNo.Length; i++)
        {
            if (i == num)
            {
                turn_playerNo[i].SetActive(true);
            }
            else
            {
                turn_playerNo[i].SetActive(false);
            }
        }
    }
    public void HidePlayerNumberTurn()
    {
        for (int i = 1; i < turn_playerNo.Length; i++)
        {
            turn_playerNo[i].SetActive(false);
        }
    }
    /// <summary>
    /// Enables the icon's TweenScale, and BarBallsHider deactivates the icon one second later.
    /// ResetAllBallsVisible brings it back.
    /// </summary>
    public void DispalyBarBallsController(int ballNumber)
    {
        _displayBalls[ballNumber].GetComponent<TweenScale>().enabled = true;
        StartCoroutine(BarBallsHider(ballNumber));
    }

    IEnumerator BarBallsHider(int ballNumber)
    {
        yield return new WaitForSeconds(1f);
        _displayBalls[ballNumber].gameObject.SetActive(false);
    }
    public void ResetAllBallsVisible()
    {
        for (int i = 1; i < _displayBalls.Length; i++)
        {
            _displayBalls[i].gameObject.SetActive(true);
        }
    }

    public void YouAreFullBalls()
    {
        yourBallsType[0].SetActive(true);
        yourBallsType[1].SetActive(false);
        yourBallsType[2].SetActive(false);
    }
    public void YouAreStrippedBalls()
    {
        yourBallsType[0].SetActive(false);
        yourBallsType[1].SetActive(true);
        yourBallsType[2].SetActive(false);
    }
    public void LastBall_8_Ball()
    {
        yourBallsType[0].SetActive(false);
        yourBallsType[1].SetActive(false);
        yourBallsType[2].SetActive(true);
    }
    public void DisableAllTypes()
    {
        yourBallsType[0].SetActive(false);
        yourBallsType[1].SetActive(false);
        yourBallsType[2].SetActive(false);
    }
    public void PauseBtnPressed()
    {
        isPaused = true;
        GameObject PauseMenu = Instantiate(Resources.Load("UI/PauseMenu"), Vector3.zero, Quaternion.identity) as GameObject;
        // Here the UI root is found by its UIRoot component, while the pause-menu buttons look it
        // up by tag.
        PauseMenu.transform.parent = FindObjectOfType<UIRoot>().gameObject.transform;
        PauseMenu.transform.localPosition = Vector3.zero;
        PauseMenu.transform.localScale = Vector3.one;
        if (ref_GoogleAnalyticsV4 == null)
        {
            ref_GoogleAnalyticsV4 = GameObject.FindGameObjectWithTag("GoogleAnalytics").GetComponent<GoogleAnalyticsV4>();
        }
        if (ref_GoogleAnalyticsV4 != null)
        {
            ref_GoogleAnalyticsV4.LogScreen("Real Snooker Pool 8 Ball Pro _GamePaused");
            ref_GoogleAnalyticsV4.LogEvent(
                new EventHitBuilder()
                .SetEventCategory("Real Snooker Pool 8 Ball Pro _GamePaused")
                .SetEventAction("Real Snooker Pool 8 Ball Pro _GamePaused"));
        }

    }

    public void ShootBtnPressed()
    {
        if (_cue != null)
        {
            // A hidden cue blocks the press. The release path and DoubleShoot hide the cue, so
            // pressing again does nothing until other code shows it.
            if (!_cue.gameObject.GetComponent<MeshRenderer>().enabled)
            {
                return;
            }
        }
        isBtnPressed = true;
        if (_refWhiteBall != null)
        {
            _refWhiteBall.Force();
        }

    }

    public void ShootBtnReleased()
    {
        if (_cue != null)
        {
            if (!_cue.gameObject.GetComponent<MeshRenderer>().enabled)
            {
                return;
            }
        }
        isBtnPressed = false;
        if (_refWhiteBall != null)
        {
            // The shot is sent now and again through DoubleShoot 0.1 s later. CancelInvoke runs
            // first, so at most one repeat is pending.
            _cue.gameObject.GetComponent<MeshRenderer>().enabled = false;
            _refWhiteBall.FixedUpdateShoot();
            CancelInvoke("DoubleShoot");
            Invoke("DoubleShoot", 0.1f);
        }
        CancelInvoke("ResetTheWhiteBallSpeed");
        // sliderVal, and so the meter, stays at its release value for 0.1 s before dropping to 0.
        // This reset does not touch cuestr.
        Invoke("ResetTheWhiteBallSpeed", 0.1f);

    }
    void ResetTheWhiteBallSpeed()
    {
        sliderVal = 0;
    }
    /// <summary>
    /// Runs only through Invoke from ShootBtnReleased, which has already checked that the white
    /// ball was found.
    /// </summary>
    void DoubleShoot()
    {

        _cue.gameObject.GetComponent<MeshRenderer>().enabled = false;
        _refWhiteBall.FixedUpdateShoot();
    }

    public void FoulPopUp()
    {
        GameObject FoulPopUp = Instantiate(Resources.Load("UI/FoulPopUp"), Vector3.zero, Quaternion.identity) as GameObject;
        FoulPopUp.transform.parent = FindObjectOfType<UIRoot>().gameObject.transform;
        FoulPopUp.transform.localPosition = new Vector3(0f, 52.67f, 0f);
        // The popup ends at the UIRoot origin, as this line replaces the offset set just above.
        FoulPopUp.transform.localPosition = Vector3.zero;
        FoulPopUp.transform.localScale = Vector3.one;
    }

    public void BallInHandPopUp()
    {
        GameObject BallsInHandPopUpUI = Instantiate(Resources.Load("UI/BallsInHandPopUp"), Vector3.zero, Quaternion.identity) as GameObject;
        BallsInHandPopUpUI.transform.parent = FindObjectOfType<UIRoot>().gameObject.transform;
        BallsInHandPopUpUI.transform.localPosition = new Vector3(0f, -30.76f, 0f);
        BallsInHandPopUpUI.transform.localPosition = Vector3.zero;
        BallsInHandPopUpUI.transform.localScale = Vector3.one;
    }
    public void WiningPlayerStatus(int playerWins)
    {
        // In one-player mode no winner banner is shown, and only the game-over menu follows after
        // 1.32 s.
        if (ModeSelection.is_Oneplayer)
        {
            CancelInvoke("GameOverUI");
            Invoke("GameOverUI", 1.32f);
            return;
        }
        GameObject winningStatus = Instantiate(Resources.Load("UI/WiningStatus"), Vector3.zero, Quaternion.identity) as GameObject;
        winningStatus.transform.parent = FindObjectOfType<UIRoot>().gameObject.transform;
        winningStatus.transform.localPosition = Vector3.zero;
        winningStatus.transform.localScale = new Vector3(0.1749716f, 0.1749716f, 0.1749716f);
        winningStatus.GetComponent<WinningStatus>().DisplayPlayerWinnings(playerWins);
        // The banner is destroyed after 1.25 s and the game-over menu is scheduled at 1.32 s, so
        // the menu appears 0.07 s after the banner is gone. Cancelling first keeps repeated calls
        // from stacking menus.
        Destroy(winningStatus.gameObject, 1.25f);
        CancelInvoke("GameOverUI");
        Invoke("GameOverUI", 1.32f);
    }
    public void GameOverUI()
    {
        GameObject GameOverMenu = Instantiate(Resources.Load("UI/GameOverMenu"), Vector3.zero, Quaternion.identity) as GameObject;
        GameOverMenu.transform.parent = FindObjectOfType<UIRoot>().gameObject.transform;
        GameOverMenu.transform.localPosition = Vector3.zero;
        GameOverMenu.transform.localScale = Vector3.one;
        if (ref_GoogleAnalyticsV4 == null)
        {
            ref_GoogleAnalyticsV4 = GameObject.FindGameObjectWithTag("GoogleAnalytics").GetComponent<GoogleAnalyticsV4>();
        }
        if (ref_GoogleAnalyticsV4 != null)
        {
            ref_GoogleAnalyticsV4.LogScreen("Real Snooker Pool 8 Ball Pro _GameOver");
            ref_GoogleAnalyticsV4.LogEvent(
                new EventHitBuilder()
                .SetEventCategory("Real Snooker Pool 8 Ball Pro _GameOver")
                .SetEventAction("Real Snooker Pool 8 Ball Pro _GameOver"));
        }

    }
    // Update is called once per frame
    void Update()
    {

        if (isBtnPressed)
        {
            if (_refWhiteBall != null)
            {
                // cuestr is written before sliderVal changes this frame, so it trails the meter by
                // one frame. Example: sliderVal 0.75 gives 337.5, which rounds to 338, and the top
                // near 1.5 gives about 675.
                _refWhiteBall.cuestr = Mathf.RoundToInt(sliderVal * 450);
            }
            if (isUp)
            {
                // The bound is checked before deltaTime is added, so sliderVal can pass 1.5, or
                // drop below 0, by up to one frame's time before it turns. One full swing up and
                // down takes about 3 s of game time.
                if (sliderVal < 1.5f)
                {
                    sliderVal += Time.deltaTime;
                }
                else
                {
                    isUp = false;
                }
                // The cue offset is -0.15 while the meter rises, 0.15 while it falls, and 0 when
                // the button is up.
                _refWhiteBall.cueTransfromX = -0.15f;
            }
            else if (!isUp)
            {
                if (sliderVal > 0)
                {
                    sliderVal -= Time.deltaTime;
                }
                else
                {
                    isUp = true;
                }
                _refWhiteBall.cueTransfromX = 0.15f;
            }
        }
        else
        {
            _refWhiteBall.cueTransfromX = 0f;
        }
        _shootSpeedSlider.value = sliderVal / 1.5f;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored while the flag is set by an open pause menu or by the pause
            // buttons' loading step.
            if (isPaused)
            {
                return;
            }
            isPaused = true;
            GameObject PauseMenu = Instantiate(Resources.Load("UI/PauseMenu"), Vector3.zero, Quaternion.identity) as GameObject;
            PauseMenu.transform.parent = FindObjectOfType<UIRoot>().gameObject.transform;
            PauseMenu.transform.localPosition = Vector3.zero;
            PauseMenu.transform.localScale = Vector3.one;
            if (ref_GoogleAnalyticsV4 == null)
            {
                ref_GoogleAnalyticsV4 = GameObject.FindGameObjectWithTag("GoogleAnalytics").GetComponent<GoogleAnalyticsV4>();
            }
            if (ref_GoogleAnalyticsV4 != null)
            {
                ref_GoogleAnalyticsV4.LogScreen("Real Snooker Pool 8 Ball Pro _GamePaused");
                ref_GoogleAnalyticsV4.LogEvent(
                    new EventHitBuilder()
                    .SetEventCategory("Real Snooker Pool 8 Ball Pro _GamePaused")
                    .SetEventAction("Real Snooker Pool 8 Ball Pro _GamePaused"));
            }
        }
    }


}
