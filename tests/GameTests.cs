/*
 * Drives runs of the game through text commands and checks what the scene holds afterwards: ball
 * position, score, ground, triggers, player state, panels and stored PlayerPrefs. Each test first
 * calls Play, which clicks the first level and waits a second. By default Play then disables the
 * spawner and destroys existing triggers, so the ball meets only objects placed by Hit. Timings
 * assume a wait runs sixty frames per second, which is why a one-second wait adds sixty score
 * points.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests : Scenes
{
    /// <summary>
    /// Shared game singleton, read here for its UI texts and audio sources.
    /// </summary>
    static GameManagerScript Manager => GameManagerScript.instance;

    [Fact]
    public void RunPushesTheBallFasterAndCountsTheScoreEachFrame()
    {
        Play();
        float start = Ball.x;
        Run("wait 1");
        float first = Ball.x - start;
        int score = ScoreManager.instance.score;
        Run("wait 1");
        // The distance covered in the second second, which is the total minus the first, must
        // exceed the first, so the ball speeds up.
        Assert.True(first > 0 && Ball.x - start - first > first);
        // Sixty frames in one second add one point each, so the score rises by 60.
        Assert.Equal(score + 60, ScoreManager.instance.score);
        Assert.Equal(0.5f, Ball.y, 2);
    }

    [Fact]
    public void GroundIsLaidAheadAndRemovedBehind()
    {
        Play(false);
        // A large immune stock lets the ball survive spawned obstacles for the full ten seconds.
        PlayerPrefs.SetInt("ImmunePowerUp", 1000);
        Run("wait 10");
        // Every MeshFilter is counted as ground; a minimum above zero means the starting pieces
        // were removed, and at most ten stay alive.
        var grounds = Object.FindObjectsOfType<MeshFilter>().Select(g => g.transform.position.x).ToList();
        Assert.True(grounds.Min() > 0 && grounds.Count <= 10);
        Assert.True(grounds.Max() > Ball.x + 50);
        Assert.Equal(0.5f, Ball.y, 2);
    }

    [Fact]
    public void ObstaclesAreLaidAheadInLanesNeverTheSameKindTwiceAndRemovedBehind()
    {
        Play(false);
        PlayerPrefs.SetInt("ImmunePowerUp", 1000);
        // This is the nearest trigger at the start; by the end it must be destroyed, and Unity's
        // == null reports destroyed objects as null.
        var first = Object.FindObjectsOfType<Collider>().Where(c => c.isTrigger).OrderBy(c => c.transform.position.x).First();
        for (int second = 0; second < 15; second++)
        {
            Run("wait 1");
            // Only triggers more than one unit ahead are kept, sorted by x, so list neighbours are
            // also neighbours along the track.
            var ahead = Object.FindObjectsOfType<Collider>().Where(c => c.isTrigger && c.transform.position.x > Ball.x + 1).OrderBy(c => c.transform.position.x).ToList();
            Assert.Contains(ahead, c => c.transform.position.x > Ball.x + 50);
            // Lane z values are compared exactly against the three lane positions.
            Assert.All(ahead, c => Assert.Contains(c.transform.position.z, new[] { 0f, 3.3f, -3.3f }));
            // Skip(1).Zip pairs each trigger with the one before it, so no two neighbours may
            // share a name.
            Assert.All(ahead.Skip(1).Zip(ahead), pair => Assert.NotEqual(pair.First.gameObject.name, pair.Second.gameObject.name));
        }
        Assert.True(first == null);
        Assert.True(Object.FindObjectsOfType<Collider>().Count(c => c.isTrigger) <= 12);
    }

    [Fact]
    public void BackgroundFollowsTheBall()
    {
        Play();
        Assert.Equal(Ball.x, Find<playerFollowBG>().transform.position.x, 0.2f);
    }

    [Fact]
    public void KeysChangeLaneUpToTheEdgesAndJump()
    {
        Play();
        // D moves toward negative z, and a second D at the edge leaves z unchanged; A does the
        // same toward positive z.
        Run("key D");
        Assert.Equal(-3.313f, Ball.z);
        Assert.True(Manager.swipeMusic.isPlaying);
        Run("key D");
        Assert.Equal(-3.313f, Ball.z);
        Run("key A", "key A");
        Assert.Equal(3.313f, Ball.z);
        Run("key A");
        Assert.Equal(3.313f, Ball.z);
        Run("key W", "wait 0.3");
        Assert.True(Ball.y > 1.5f);
    }

    [Fact]
    public void JumpOnlyWhenGrounded()
    {
        Play();
        Run("key W", "wait 0.2");
        Assert.True(Manager.swipeMusic.isPlaying);
        // This velocity is read in mid-air, 0.2 s after the jump; a second W must add no impulse,
        // so gravity keeps lowering it.
        float rising = Player.GetComponent<Rigidbody>().velocity.y;
        Run("key W");
        Assert.True(Player.GetComponent<Rigidbody>().velocity.y < rising);
    }

    [Fact]
    public void SwipesChangeLaneAndJump()
    {
        Play();
        // A left swipe moves toward positive z, like key A, and a right swipe returns to the
        // middle lane.
        Run("swipe left");
        Assert.Equal(3.313f, Ball.z);
        Run("swipe right");
        Assert.Equal(0f, Ball.z);
        Run("swipe up", "wait 0.2");
        Assert.True(Ball.y > 1.5f);
    }

    /// <summary>
    /// 200 pixels over 60 frames is too slow and 50 pixels over 5 frames too short; frames/60 turns
    /// frames into seconds, so 5 frames is about 0.083 s.
    /// </summary>
    [Theory]
    [InlineData(200, 60)]
    [InlineData(50, 5)]
    public void SlowOrShortTouchDoesNothing(float pixels, int frames)
    {
        Play();
        Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(500, 500) });
        Run("wait " + frames / 60f);
        Input.touches.Add(new Touch { phase = TouchPhase.Ended, position = new Vector2(500 - pixels, 500) });
        Run("wait 0.02");
        Assert.Equal(0f, Ball.z);
    }

    [Fact]
    public void CoinAddsCoinAndFiftyPointsAndShowsPlusFiftyForAWhile()
    {
        Play();
        int score = ScoreManager.instance.score;
        // Half a second adds 30 frame points, plus 50 for the coin.
        Hit(1, "wait 0.5");
        Assert.Equal("1", Manager.coinsInGame.text);
        Assert.Equal(score + 30 + 50, ScoreManager.instance.score);
        Assert.True(Visible("Plus50"));
        Run("wait 1.2");
        Assert.False(Visible("Plus50"));
    }

    [Fact]
    public void FireAndIceChangeTheBallsStateAndLook()
    {
        Play();
        var looks = Player.GetComponent<PlayerState>().stateLooks;
        // Fire sets state 2 and its look; ice afterwards sets state 0 and switches the look back.
        Hit(2);
        Assert.Equal(2, PlayerState.state);
        Assert.True(looks[2].activeSelf && !looks[1].activeSelf);
        Hit(3);
        Assert.Equal(0, PlayerState.state);
        Assert.True(looks[0].activeSelf && !looks[2].activeSelf);
    }

    [Fact]
    public void ImmunePowerUpIsStoredAndSpentOnAnObstacle()
    {
        Play();
        // Picking up the immune item stores one charge; meeting a wall spends it, shows the
        // animation and lets the run go on.
        Hit(4);
        Assert.Equal(1, PlayerPrefs.GetInt("ImmunePowerUp"));
        Hit(0, "wait 0.4");
        Assert.Equal(0, PlayerPrefs.GetInt("ImmunePowerUp"));
        Assert.True(Visible("PowerUpAnim"));
        Assert.False(Player.GetComponent<PlayerMotor>().gameOverBool);
        float x = Ball.x;
        Run("wait 0.5");
        Assert.True(Ball.x > x && !Visible("GameOverPanel"));
    }

    [Fact]
    public void PauseStopsTimeAndKeysAndShowsImmuneCount()
    {
        Play();
        // This is set before pausing so the pause menu shows the count.
        PlayerPrefs.SetInt("ImmunePowerUp", 3);
        Run("click pause");
        Assert.True(Time.timeScale == 0 && Visible("PausePanel"));
        Assert.Equal("3", Manager.PowerUpNosPauseMenu.text);
        float x = Ball.x;
        // With time stopped, a second passes without motion and A is ignored, so the lane stays at
        // 0.
        Run("key A", "wait 1");
        Assert.Equal(x, Ball.x);
        Assert.Equal(0f, Ball.z);
        Run("click pause", "wait 0.1");
        Assert.True(Time.timeScale == 1 && !Visible("PausePanel") && Ball.x > x);
    }

    [Fact]
    public void InGameMusicChoiceIsStoredAndAppliedAtTheNextRun()
    {
        Play();
        Run("click music");
        Assert.True(Manager.inGameMusic.mute && Manager.SoundOff.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("InGameMusic"));
        // The restart reuses the same prefs file, so the stored choice mutes both sources in the
        // next run.
        Program.Start();
        Play();
        Assert.True(Manager.inGameMusic.mute && Manager.swipeMusic.mute);
    }
}
