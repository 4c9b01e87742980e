using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


    public class MenuManager : MonoBehaviour
    {
        public Button AudioBtn;
        private bool soundBool;
        public GameObject mainCamera;

        public Image muteImage;
        public Text HighScoreInMenu, CoinsInMenu;
        // Start is called before the first frame update
        void Start()
        {
            if (PlayerPrefs.HasKey("HighScore"))
            {
                HighScoreInMenu.text = PlayerPrefs.GetInt("HighScore").ToString();
            }
            else {
                PlayerPrefs.SetInt("HighScore", 0);
            }
            ValidateCoins();
            if (PlayerPrefs.HasKey("MusicBool"))
            {
                if (PlayerPrefs.GetInt("MusicBool") == 0)
                {
                    ToogleMusic();
                }
                else if (PlayerPrefs.GetInt("MusicBool") == 1)
                {
                }
            }
            else {
            }



        }

        public void ValidateCoins()
        {
            if (PlayerPrefs.HasKey("Coins"))
            {
                CoinsInMenu.text = PlayerPrefs.GetInt("Coins").ToString();
            }
            else
            {
                PlayerPrefs.SetInt("Coins", 0);
            }
        }

        public void ToogleMusic()
        {
            if (soundBool)
            {
                PlayerPrefs.SetInt("MusicBool", 1);
                mainCamera.GetComponent<AudioSource>().mute = false;
                AudioBtn.GetComponent<Image>().color = new Color(255f, 255f, 255f, 255f);
                muteImage.enabled = false;
            }
            else if (!soundBool)
            {
                PlayerPrefs.SetInt("MusicBool", 0);
                mainCamera.GetComponent<AudioSource>().mute = true;
                AudioBtn.GetComponent<Image>().color = new Color(255f, 255f, 255f, 0f);
                muteImage.enabled = true;

            }
            soundBool = !soundBool;
        }
        public void LinkFaceBook()
        {
            Application.OpenURL("https://www.facebook.com/examplestudio/");
        }
        public void LinkPlayStore()
        {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.SteelRush&hl=en");
    }
        public void LinkInsta()
        {
            Application.OpenURL("https://www.instagram.com/examplestudio/");
        }
        public void LoadLevel(int LevelIndex)
        {

            if (LevelIndex == 0)
            {
                PlayerPrefs.SetInt("LevelIndex", 0);
            }

            else if (LevelIndex == 1)
            {
                PlayerPrefs.SetInt("LevelIndex", 1);
            }

            SceneManager.LoadScene(1);
        }
        public void QuitGame()
        {
#if UNITY_ANDROID
            if (Application.platform == RuntimePlatform.Android)
            {
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
#endif

            Application.Quit();
        }
    }
