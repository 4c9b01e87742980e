using UnityEngine;

/// <summary>
/// The ball's state (0 ice, 1 steel, 2 fire) and its look, and the end of a run: an obstacle
/// spends an immune power-up or kills the ball, then the revive panel or the game-over panel.
/// </summary>
public class PlayerState : MonoBehaviour
{
    public static int state;
    // One look per state, in state order: ice, steel, fire.
    public GameObject[] stateLooks;
    public GameObject revivePanel, gameOverPanel;
    public bool reRevived;
    private bool gameOverShown;

    // Start is called before the first frame update
    void Start()
    {
        // Each run starts as steel.
        ChangeState(state, 1);
    }

    public void ChangeState(int oldState, int newState)
    {
        stateLooks[oldState].SetActive(false);
        stateLooks[newState].SetActive(true);
        state = newState;
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Obstacle")
        {
            // A held immune power-up is spent and the run goes on.
            if (PlayerPrefs.GetInt("ImmunePowerUp") > 0)
            {
                PlayerPrefs.SetInt("ImmunePowerUp", PlayerPrefs.GetInt("ImmunePowerUp") - 1);
                GameManagerScript.instance.PowerUp1AnimDeduct();
            }
            else
            {
                // PlayerMotor sees gameOverBool and offers a revive or ends the game.
                GetComponent<PlayerMotor>().gameOverBool = true;
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GameManagerScript.instance.changeMusic();
                // Only one revive a run.
                if (reRevived)
                {
                    GameOver();
                }
            }
        }
    }

    public void Revive()
    {
        revivePanel.SetActive(true);
    }

    // Called by AdManager once the revive ad finished or was skipped.
    public void ResetGameAfterRevive()
    {
        revivePanel.SetActive(false);
        GameManagerScript.instance.inGameMusic.volume = 1.0f;
        GetComponent<PlayerMotor>().gameOverBool = false;
    }

    /// <summary>
    /// PlayerMotor calls this every frame once the run is over, so it acts on the first call only.
    /// </summary>
    public void GameOver()
    {
        if (gameOverShown)
        {
            return;
        }
        gameOverShown = true;
        revivePanel.SetActive(false);
        gameOverPanel.SetActive(true);
        GameManagerScript.instance.ShowCoinsCollected();
        if (ScoreManager.instance.score > PlayerPrefs.GetInt("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", ScoreManager.instance.score);
        }
        AdManager.instance.ShowAd();
    }
}
