/*
 * Checks the start menu against a fresh PlayerPrefs file: first-launch defaults, shown values, the
 * remembered music toggle, link buttons, level choice and quit. Program.Start relaunches with the
 * same stored prefs, so values written before a relaunch show whether they persist.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scenes
{
    [Fact]
    public void MenuStoresZerosOnFirstLaunchAndShowsSavedValues()
    {
        Assert.True(PlayerPrefs.HasKey("HighScore") && PlayerPrefs.HasKey("Coins"));
        // Both keys exist after the constructor's launch, and their sum is zero.
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore") + PlayerPrefs.GetInt("Coins"));
        PlayerPrefs.SetInt("HighScore", 120);
        PlayerPrefs.SetInt("Coins", 7);
        Program.Start();
        Assert.Equal("120", Find<MenuManager>().HighScoreInMenu.text);
        Assert.Equal("7", Find<MenuManager>().CoinsInMenu.text);
    }

    [Fact]
    public void MusicButtonMutesAndTheChoiceLastsToTheNextLaunch()
    {
        Run("click music");
        var menu = Find<MenuManager>();
        Assert.True(menu.mainCamera.GetComponent<AudioSource>().mute && menu.muteImage.enabled);
        // Muting makes the button image fully transparent and stores 0 under MusicBool.
        Assert.Equal(0f, menu.AudioBtn.GetComponent<Image>().color.a);
        Assert.Equal(0, PlayerPrefs.GetInt("MusicBool"));
        Program.Start();
        Assert.True(Find<MenuManager>().mainCamera.GetComponent<AudioSource>().mute);
        Run("click music");
        Assert.False(Find<MenuManager>().mainCamera.GetComponent<AudioSource>().mute);
        Assert.Equal(1, PlayerPrefs.GetInt("MusicBool"));
    }

    [Fact]
    public void LinkButtonsOpenTheirPages()
    {
        Run("click facebook", "click store", "click insta");
        // Link clicks show only in the captured console output, each as an Open URL line.
        Assert.Contains("Open URL: https://www.facebook.com/", output.ToString());
        Assert.Contains("Open URL: https://play.google.com/store/apps/", output.ToString());
        Assert.Contains("Open URL: https://www.instagram.com/", output.ToString());
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void PlayStoresTheLevelAndLoadsTheGame(int level)
    {
        // The other level is stored first, so a match proves the click wrote it; scene 1 is the
        // one where the player exists.
        PlayerPrefs.SetInt("LevelIndex", 1 - level);
        Run("click play" + level, "wait 0.1");
        Assert.Equal(level, PlayerPrefs.GetInt("LevelIndex"));
        Assert.Equal(1, Engine.scene);
        Assert.NotNull(Player);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Run("click quit");
        Assert.True(Application.quitting);
    }
}
