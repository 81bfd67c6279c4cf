using UnityEngine;
using System.Collections;

/// <summary>
/// Button click sound, played by every menu's Play_ClickBtn. It stays silent while the "Sound"
/// setting that MainMenuUI stores is 0.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public void Btn_Click()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            audio.Play();
        }
    }
}
