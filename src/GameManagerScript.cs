/*
 * Runs the game state for each scene: music and its saved mute setting, pausing, scene reloads,
 * and the coin count and UI for the current run. Other scripts reach it through the static
 * instance set in Awake, for example to play the swipe sound or to read GamePaused. Pausing sets
 * Time.timeScale, so each scene change first sets it back to 1. Coins gathered in a run are added
 * to the saved total only when ShowCoinsCollected is called.
 */
using UnityEngine;
using UnityEngine.UI;               //just for scripting text
using UnityEngine.SceneManagement;  //for scene management so we can restart etc

public class GameManagerScript : MonoBehaviour
{
    private GameObject player;
    public static GameManagerScript instance;
    private GameObject groundManager;
    private int minGap;
    public bool GamePaused;
    [SerializeField]
    private GameObject PauseGamePanel;
    [SerializeField]
    private GameObject PauseBtn;
    public GameObject mainCamera;
    private bool PausePanelShown;
    public Button AudioBtn;
    public Image SoundOff;
    private bool soundBool;
    public AudioSource inGameMusic, deathMusic, swipeMusic;
    public int coinsCollected;
    public Text coinsInGame, coinsAfterGame, PowerUpNosPauseMenu;
    public GameObject PowerUpAnim, plus50Text;
    public int coinMultiplier;

    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
    }
    public void PlaySwipeMusic()
    {
        swipeMusic.Play();
    }
    public void changeMusic()
    {
        inGameMusic.volume = 0.0f;
        deathMusic.Play();
    }
    // Start is called before the first frame update
    void Start()
    {
        inGameMusic.Play();
        if (PlayerPrefs.HasKey("InGameMusic"))
        {
            // soundBool starts false, so one ToogleMusic call here takes the muting branch and
            // matches the saved setting of 0.
            if (PlayerPrefs.GetInt("InGameMusic") == 0)
            {
                ToogleMusic();
            }
            else if (PlayerPrefs.GetInt("InGameMusic") == 1)
            {
            }
        }
        else {
        }
        PausePanelShown = false;
        coinsCollected = 0;

    }

    public void GameReset() {
        Time.timeScale = 1;
        SceneManager.LoadScene(1);
        
    }

   
    public void GoToMainMenu() {
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
        Debug.Log("gg");
    }



    /// <summary>
    /// soundBool true means sound is muted right now: that branch unmutes and saves 1, the other
    /// branch mutes and saves 0, and then the flag flips. The alpha of the button image goes to 0
    /// while sound is muted.
    /// </summary>
    public void ToogleMusic()
    {
        if (soundBool)
        {
            PlayerPrefs.SetInt("InGameMusic", 1);
            AudioBtn.GetComponent<Image>().color = new Color(255f, 255f, 255f, 255f);
            inGameMusic.mute = false;
            deathMusic.mute = false;
            SoundOff.enabled = false;
            swipeMusic.mute = false;
        }
        else if (!soundBool)
        {
            PlayerPrefs.SetInt("InGameMusic", 0);
            AudioBtn.GetComponent<Image>().color = new Color(255f, 255f, 255f, 0f);
            inGameMusic.mute = true;
            deathMusic.mute = true;
            SoundOff.enabled = true;
            swipeMusic.mute = true;

        }
        soundBool = !soundBool;
    }

    public void PauseGame()

    {
        
        // Both flags flip together. The pause button and the panel are always shown opposite each
        // other, and a timeScale of 0 freezes time-based motion while the game is paused.
        GamePaused = !GamePaused;
        PausePanelShown = !PausePanelShown;
        if (!GamePaused)
        {
            PauseBtn.SetActive(!GamePaused);
            PauseGamePanel.SetActive(GamePaused);
            Time.timeScale = 1;
        }
        if (GamePaused)
        {
            PauseBtn.SetActive(!GamePaused);
            PauseGamePanel.SetActive(GamePaused);
            Time.timeScale = 0;
        }
        // Refreshes the shown count of immune power-ups, which reads 0 if none was ever saved.
        ValidatePowerUp1();
    }
    void ValidatePowerUp1()
    {
         PowerUpNosPauseMenu.text = PlayerPrefs.GetInt("ImmunePowerUp").ToString();
    }
    public void IncCoinsCollected()
    {
        coinsCollected += 1;
        plus50Text.SetActive(true);
        plus50Text.GetComponent<Animator>().Play("plus50Anim");
        // Invoke runs on scaled time, so if the game is paused the popup stays visible until play
        // resumes.
        Invoke("disablePlus50Effect", 1.1f);
        coinsInGame.text = coinsCollected.ToString();
        // The score gains coinMultiplier for each coin, while the coin counter gains only one.
        ScoreManager.instance.score += coinMultiplier;
    }

    void disablePlus50Effect()
    {
        plus50Text.SetActive(false);

    }
        public void PowerUp1AnimDeduct()
    {
        PowerUpAnim.SetActive(true);
        PowerUpAnim.GetComponent<Animator>().Play("PowerUp1Deduct");
        Invoke("disablePowerUpAnim", 0.5f);

    }
   void disablePowerUpAnim()
    {
        PowerUpAnim.SetActive(false);
        Debug.Log("disabled");
    }
    public void ShowCoinsCollected()
    {
        // Each call adds this run's coins to the saved total; a missing key counts as 0.
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + coinsCollected);
        coinsAfterGame.text = coinsCollected.ToString();
    }
}
