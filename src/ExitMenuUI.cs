/*
 * Shows the exit confirmation menu. Yes quits the application after 0.1 s, while No or the Escape
 * key rebuilds the main menu prefab under UIRoot and destroys this menu. Every button plays the
 * click sound first, and the three HotGame buttons only do that and wait 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class ExitMenuUI : MonoBehaviour
{
    /// <summary>
    /// Start fills this, and Play_ClickBtn tries again on each click while it is still null.
    /// </summary>
    private SoundManager _soundManger;
    // Use this for initialization
    void Start()
    {

        if (_soundManger == null)
        {
            if (FindObjectOfType<SoundManager>())
            {
                _soundManger = FindObjectOfType<SoundManager>();
            }
        }
    }

    #region Play_BtnSound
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
    #region Btn_Press
    public void Btn_Yes()
    {
        StartCoroutine(BehaveAccordingToNature(1));
    }

    public void Btn_No()
    {
        StartCoroutine(BehaveAccordingToNature(2));
    }

    public void HotGame_1()
    {
        StartCoroutine(BehaveAccordingToNature(3));
    }

    public void HotGame_2()
    {
        StartCoroutine(BehaveAccordingToNature(4));
    }

    public void HotGame_3()
    {
        StartCoroutine(BehaveAccordingToNature(5));
    }
    #endregion

    private IEnumerator BehaveAccordingToNature(int temp)
    {
        Play_ClickBtn();
        if (temp == 1)
        {
            yield return new WaitForSeconds(0.1f);
            // Application.Quit is ignored in the editor, so the coroutine simply ends there.
            Application.Quit();
        }
        if (temp == 2)
        {
            // The main menu is created and parented before this object is destroyed, so the UI
            // root is not left without a menu.
            GameObject mainMenu = Instantiate(Resources.Load("UI/MainMenu"), Vector3.zero, Quaternion.identity) as GameObject;
            mainMenu.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
            mainMenu.transform.localScale = Vector3.one;
            mainMenu.transform.localPosition = Vector3.zero;
            Destroy(this.gameObject);
            // Starts releasing assets that nothing references any more.
            Resources.UnloadUnusedAssets();
            yield return new WaitForSeconds(0.2f);
        }
        if(temp == 3)
        {
			yield return new WaitForSeconds(0.1f);
        }
         if(temp == 4)
        {
			yield return new WaitForSeconds(0.1f);
        }
         if(temp == 5)
        {
			yield return new WaitForSeconds(0.1f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape acts like the No button and returns to the main menu.
            StartCoroutine(BehaveAccordingToNature(2));
        }
    }
}
