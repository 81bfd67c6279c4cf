using UnityEngine;
using System.Collections;

/// <summary>
/// Win banner opened by GamePlay_UIController.WiningPlayerStatus. Its children are the players'
/// lines: child 0 for player 1, child 1 for player 2.
/// </summary>
public class WinningStatus : MonoBehaviour
{
    /// <summary>
    /// Player numbers count from 1, as in DisplayPlayerNumberTurn; only that player's line shows.
    /// </summary>
    public void DisplayPlayerWinnings(int playerWins)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == playerWins - 1);
        }
    }
}
