using UnityEngine;
using System.Collections;

/// <summary>
/// Mode-selection screen opened by MainMenuUI.Btn_Play. Each button plays the click, records the
/// mode for the gameplay HUD's win banner and loads the gameplay level.
/// </summary>
public class ModeSelection : MonoBehaviour
{
    public static bool is_Oneplayer = false;

    #region Btn_Press
    public void Btn_OnePlayer()
    {
        StartCoroutine(BehaveAccordingToNature(1));
    }

    public void Btn_TwoPlayer()
    {
        StartCoroutine(BehaveAccordingToNature(2));
    }
    #endregion

    /// <summary>
    /// temp: 1 one player, 2 two players. The 0.2 s wait lets the click sound play first.
    /// </summary>
    private IEnumerator BehaveAccordingToNature(int temp)
    {
        SoundManager soundManager = FindObjectOfType<SoundManager>();
        if (soundManager != null)
        {
            soundManager.Btn_Click();
        }
        is_Oneplayer = temp == 1;
        yield return new WaitForSeconds(0.2f);
        Application.LoadLevel("GamePlay");
    }
}
