using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance;
    public int score;
    public Text scoreText;

    /// <summary>
    /// Taken as GameManagerScript takes its own, so a reloaded scene's copy takes over.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Called every frame of a run by PlayerMotor.
    public void IncScore()
    {
        score += 1;
        scoreText.text = score.ToString();
    }
}
