using UnityEngine;

/// <summary>
/// Achievements, kept in PlayerPrefs so that they outlive the game.
/// </summary>
public static class An
{
    /// <summary>
    /// Unlocks the enemies achievement once the kill count saved under "enemy" reaches 10.
    /// </summary>
    public static void Unlock_a_enemies()
    {
        if (PlayerPrefs.GetInt("enemy") >= 10 && PlayerPrefs.GetInt("a_enemies") == 0)
        {
            PlayerPrefs.SetInt("a_enemies", 1);
            Debug.Log("Achievement unlocked: 10 enemies");
        }
    }
}
