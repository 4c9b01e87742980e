/*
 * Shows Unity Ads and reacts to their result, using one instance that survives scene loads.
 * ShowShortAd plays the "shortvideo" placement and sends its result to AdCallbackHandler, which
 * revives the tagged player. ShowAd runs a saved countdown and plays "rewardedVideo" on some
 * calls, with no result callback.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class AdManager : MonoBehaviour
{
    public static AdManager instance;

    void Awake()
    {
        // The object is made persistent first; any later duplicate is then destroyed, so only the
        // first instance stays.
        DontDestroyOnLoad(gameObject);
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Finished and Skipped both set reRevived and restart the run; only Finished also adds one
    /// coin. Failed only logs.
    /// </summary>
    void AdCallbackHandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerState>().reRevived = true;
                GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerState>().ResetGameAfterRevive();
                GameManagerScript.instance.coinsCollected += 1;
                break;
            case ShowResult.Skipped:
                GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerState>().reRevived = true;
                GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerState>().ResetGameAfterRevive();
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;
        }
    }
    public void ShowShortAd()
    {
        Debug.Log("ad clicked btn");
        Advertisement.Show("shortvideo", new ShowOptions { resultCallback = AdCallbackHandler });
    }
    public void ShowAd()
    {

        if (PlayerPrefs.HasKey("AdCounter1"))
        {
            // Counter trace: the first call stores 99 and the next nine calls step it down to 90.
            // The call after that sees 90 % 10 == 0, shows the ad if it is loaded and stores 99
            // again, so an ad comes every tenth call.
            if ((PlayerPrefs.GetInt("AdCounter1") % 10) == 0)
            {
                if (Advertisement.IsReady("rewardedVideo"))
                {
                    Advertisement.Show("rewardedVideo");
                }
                if (PlayerPrefs.GetInt("AdCounter1") >= 0)
                {
                    PlayerPrefs.SetInt("AdCounter1", 99);
                }
            }
            else
            {
                PlayerPrefs.SetInt("AdCounter1", (PlayerPrefs.GetInt("AdCounter1") - 1));
            }
        }
        else
        {
            PlayerPrefs.SetInt("AdCounter1", 99);
        }
         
    }
}
