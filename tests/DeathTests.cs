/*
 * Drives the game scene through host commands and checks how a run ends: the game-over panel with
 * stored coins and high score, the single revive by ad and its panel choices, when the
 * interstitial shows, and fresh runs from the pause or game-over panel.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class DeathTests : Scenes
{
    [Fact]
    public void EarlyDeathOpensGameOverAndStoresCoinsOnceAndHighScore()
    {
        Play();
        Hit(1, "wait 0.5");
        Hit(0);
        int score = ScoreManager.instance.score;
        Run("wait 1");
        Assert.True(Visible("GameOverPanel") && !Visible("RevivePanel"));
        Assert.True(GameManagerScript.instance.deathMusic.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(score, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void HighScoreIsKeptWhenNotBeaten()
    {
        PlayerPrefs.SetInt("HighScore", 100000);
        Play();
        Hit(0);
        Assert.True(Visible("GameOverPanel"));
        Assert.Equal(100000, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void LateDeathOfflineEndsTheGameAtOnce()
    {
        // Offline is set before the run, so a late death skips the revive offer.
        Application.internetReachability = NetworkReachability.NotReachable;
        Play();
        Run("wait 12");
        Hit(0);
        Assert.True(Visible("GameOverPanel") && !Visible("RevivePanel"));
    }

    [Fact]
    public void LateDeathOffersOneReviveByAd()
    {
        Play();
        // Twelve seconds in counts as a late death here: it opens the revive panel, where the
        // early death in the first test goes straight to game over.
        Run("wait 12");
        Hit(0);
        Assert.True(Visible("RevivePanel") && !Visible("GameOverPanel"));
        Run("click continue");
        Assert.False(Visible("RevivePanel"));
        Assert.Equal(1, GameManagerScript.instance.coinsCollected);
        float x = Ball.x;
        Run("wait 0.5");
        Assert.True(Ball.x > x);
        // A second death after the one revive ends the run.
        Hit(0, "wait 3");
        Assert.True(Visible("GameOverPanel") && !Visible("RevivePanel"));
    }

    /// <summary>
    /// skip resumes the run with no panel, fail leaves the revive panel up with the ball stopped,
    /// and nocontinue opens game over; no row gains coins.
    /// </summary>
    [Theory]
    [InlineData("ad skip", "click continue", null, 0)]
    [InlineData("ad fail", "click continue", "RevivePanel", 0)]
    [InlineData("ad finish", "click nocontinue", "GameOverPanel", 0)]
    public void RevivePanelChoices(string ad, string click, string panel, int coins)
    {
        Play();
        Run("wait 12");
        Hit(0);
        Run(ad, click);
        Assert.Equal(panel, new[] { "RevivePanel", "GameOverPanel" }.FirstOrDefault(Visible));
        Assert.Equal(coins, GameManagerScript.instance.coinsCollected);
        Assert.Equal(panel == null, !Player.GetComponent<PlayerMotor>().gameOverBool);
    }

    [Fact]
    public void GameOverTriesAnInterstitialAndOneAdManagerLives()
    {
        var adManager = Find<AdManager>();
        // With the counter at 90, the game-over ad call shows the rewarded video.
        PlayerPrefs.SetInt("AdCounter1", 90);
        Play();
        Hit(0);
        Assert.Contains("Ad shown: rewardedVideo", output.ToString());
        Run("click menu", "wait 0.1");
        // Going back to the menu builds another AdManager, yet the first one stays the only live
        // copy and the instance.
        Assert.Same(adManager, Object.FindObjectsOfType<AdManager>().Single());
        Assert.Same(adManager, AdManager.instance);
    }

    [Fact]
    public void InterstitialOnEveryTenthCallFirstOnTheEleventh()
    {
        for (int call = 1; call <= 21; call++)
        {
            // Cleared each call so only that call's ad line is checked.
            output.GetStringBuilder().Clear();
            AdManager.instance.ShowAd();
            Assert.Equal(call == 11 || call == 21, output.ToString().Contains("rewardedVideo"));
        }
    }

    [Theory]
    [InlineData(true, "restart")]
    [InlineData(true, "menu")]
    [InlineData(false, "restart")]
    [InlineData(false, "menu")]
    public void RestartAndMenuStartAFreshMovingRun(bool fromPause, string button)
    {
        Play();
        if (fromPause)
        {
            Run("click pause");
        }
        else
        {
            Hit(0);
        }
        // The extra 0.1 s gives the scene load its frames.
        Run("click " + button, "wait 0.1");
        if (button == "menu")
        {
            Assert.Equal(0, Engine.scene);
            Run("click play0");
        }
        Run("wait 1");
        // timeScale is global and survives scene loads, so after a pause it is back at 1 only if
        // restart or menu reset it.
        Assert.True(Ball.x > 1 && Ball.x < 10 && Time.timeScale == 1);
        Assert.True(!Visible("PausePanel") && !Visible("GameOverPanel"));
    }
}
