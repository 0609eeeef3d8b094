using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the score and the lives, and the win or game-over panel once the game has ended.
/// </summary>
public class GameSystem : MonoBehaviour
{
    public Text Score;
    public Text Nyawa;
    public GameObject panel_menang;
    public GameObject panel_kalah;

    void Start()
    {
        ceknilai();
    }

    /// <summary>
    /// Called after every change of score, lives or winner.
    /// </summary>
    public void ceknilai()
    {
        Score.text = Data.score.ToString();
        Nyawa.text = Data.nyawa.ToString();
        panel_menang.SetActive(Data.winner);
        panel_kalah.SetActive(Data.nyawa <= 0);
    }
}
