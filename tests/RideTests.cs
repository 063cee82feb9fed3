/*
 * Plays runs through the loaded scene and checks the ride itself: steering by touch position,
 * score growth from downhill speed, score flags, the avalanche chase, catches and second chances,
 * the end-of-run report and save, replay, scenery recycling, stun, and the PlayerScore save round
 * trip. Most tests start with Play from the menu, then alternate Input.Press with fixed counts of
 * engine steps, so each asserted value depends on the order and number of steps taken. Runs are
 * ended with RideUntilScoreScreen, and the last two tests use PlayerScore directly without
 * starting a run.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class RideTests : SceneTest
{
    /// <summary>
    /// Finds a scene object by name; if the object is absent, GameObject.Find returns null and the
    /// test fails with a NullReferenceException rather than an assertion.
    /// </summary>
    static Transform Child(string name) => GameObject.Find(name).transform;

    /// <summary>
    /// Gathers the obstacles and collectables into one array, so replay can check that the old ones
    /// are gone and that new ones have spawned.
    /// </summary>
    static GameObject[] Tagged() => [.. GameObject.FindGameObjectsWithTag("Obstacle"), .. GameObject.FindGameObjectsWithTag("Collectables")];

    [Fact]
    public void TouchSteersAndTheScoreGrowsWithTheDownhillSpeed()
    {
        Play();
        PlayerData player = Data.playerData;
        Transform collider = player.transform.Find("Collider");
        // Holding the touch at x 700 for two steps must give the first sprite, a collider angle of
        // about 79.57 degrees, a trail particle size of 0.197 and a three-second centre trail.
        Ride(700, 2);
        Assert.Same(player.sprites[0], player.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(79.5736f, collider.localEulerAngles.z);
        Assert.Equal(0.197f, player.estela.GetComponent<ParticleSystem>().startSize, 3);
        Assert.Equal(3, Child("CenterTrail").GetComponent<TrailRenderer>().time);
        // Moving the touch to 600 and then to 300 picks sprites 7 and 20 and turns the collider,
        // so both follow the touch x.
        Ride(600, 1);
        Assert.Same(player.sprites[7], player.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(31.30156f, collider.localEulerAngles.z);
        Ride(300, 1);
        Assert.Same(player.sprites[20], player.GetComponent<SpriteRenderer>().sprite);

        // 300 steps at 500 let the speed settle between 6.5 and 6.8 downhill before the per-step
        // score gain is measured.
        Ride(500, 300);
        Assert.InRange(player.velocity.y, -6.8f, -6.5f);
        float score = player.score;
        float speed = player.velocity.y;
        Step(1);
        // Velocity y is negative downhill, so one step adds -speed/4 points: at -6.6 that is 1.65
        // points.
        Assert.Equal(-speed / 4, player.score - score, 3);
        Assert.Equal(((int)player.score).ToString(), Child("Score").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void FlagsRiseAt3000And6000And10000WithTheirAchievements()
    {
        Play();
        Input.Press(500);
        SpriteRenderer flag = Data.scoreFlags.GetComponent<SpriteRenderer>();
        // Each tuple holds a threshold, the flag sprite it brings and the achievement it logs; the
        // loop asserts the flag has not changed early, then that it has changed once the score
        // reaches the threshold.
        foreach (var (points, name, achievement) in new[] { (3000, "BLUE", "BEGINNER"), (6000, "RED", "ROOKIE"), (10000, "BLACK", "NOT_FOR_CARDIACS") })
        {
            while (Data.playerData.score < points)
            {
                Assert.NotEqual(name, flag.sprite.name);
                Step(1);
            }
            Assert.Equal(name, flag.sprite.name);
            Assert.Contains("achievement unlocked ACHIEVEMENT_ID_" + achievement, log.ToString());
            Assert.True(Child("FlagParticles").GetComponent<ParticleSystem>().isPlaying);
        }
        // After the black flag the particles are opaque black, and passing 9000 on the way to
        // 10000 has logged its own achievement.
        Assert.Equal<Color>(new Color32(0, 0, 0, 255), Child("FlagParticles").GetComponent<ParticleSystem>().startColor);
        Assert.Contains("ACHIEVEMENT_ID_ITS_OVER_9000", log.ToString());
    }

    [Fact]
    public void AvalancheFollowsTheFasterRiderAndOtherwiseGoesAtItsOwnSpeed()
    {
        Play();
        Ride(500, 200);
        Rigidbody2D avalanche = Data.avalancha.GetComponent<Rigidbody2D>();
        // After 200 steps at 500 the avalanche sits about 9 units behind and matches the rider's
        // speed to one decimal.
        Assert.InRange(Data.avalancha.distFromPlayer, 9, 9.3f);
        Assert.Equal(Data.playerData.velocity.y, avalanche.velocity.y, 1);
        // At full lock the rider slows, the gap closes below 9, and the avalanche goes at its own
        // speed of -6 divided by the rider's maxFriction.
        Ride(700, 100);
        Assert.True(Data.avalancha.distFromPlayer < 9);
        Assert.Equal(-6 / Data.playerData.maxFriction, avalanche.velocity.y);
    }

    [Fact]
    public void FirstCatchIsASecondChanceEarnedAgainAfter1000PointsThenACatchEndsTheRun()
    {
        Play();
        Input.Press(700);
        // Full lock is held until the tracker counts the first second chance, which happens once
        // the avalanche is within 1 unit of the rider.
        while (Data.tracker.gaEndGameInfo.gaSecondOportunities == 0)
        {
            Step(1);
        }
        Assert.True(Data.avalancha.distFromPlayer <= 1);
        Step(1);
        // On the step after a catch the avalanche moves 0.5 slower downhill than the rider, so it
        // falls back instead of catching again at once.
        Assert.Equal(Data.playerData.velocity.y + 0.5f, Data.avalancha.GetComponent<Rigidbody2D>().velocity.y, 1);

        // 700 steps at 500 earn more than the 1000 points needed for a new chance: at about 1.65
        // points a step that is roughly 1150.
        Ride(500, 700);
        Input.Press(700);
        // The second catch uses up the regained chance without a DEATH state; only a later catch
        // ends the run.
        while (Data.tracker.gaEndGameInfo.gaSecondOportunities == 1)
        {
            Assert.NotEqual(PlayerStateEnum.DEATH, Data.playerData.stateMachine.index_state);
            Step(1);
        }
        Assert.NotEqual(PlayerStateEnum.DEATH, Data.playerData.stateMachine.index_state);

        while (Data.playerData.stateMachine.index_state != PlayerStateEnum.DEATH)
        {
            Step(1);
        }
        // At death the avalanche has reached or passed the rider, and its child 3 has been hidden.
        Assert.True(Data.avalancha.distFromPlayer <= 0);
        Assert.False(Data.avalancha.transform.GetChild(3).gameObject.activeSelf);
        RideUntilScoreScreen();
        // By the score screen the avalanche has moved 9 to 9.2 units past the rider.
        Assert.InRange(Data.avalancha.distFromPlayer, -9.2f, -9);
    }

    [Fact]
    public void EndOfRunStopsReportsSavesAndSendsTheEventsOnce()
    {
        Play();
        RideUntilScoreScreen();
        // 50 more steps on the score screen show that the end-of-run report and event are not
        // repeated.
        Step(50);
        int score = (int)Data.playerData.score;
        Assert.Equal(new Vector2(0, 0), Data.playerData.velocity);
        Assert.Contains("score " + score + " reported to LEADERBOARD_ID_ARCADE", log.ToString());
        Assert.Single(log.ToString().Split('\n'), line => line.Contains("Puntuación obtenida"));
        Assert.Equal(0, Data.tracker.gaEndGameInfo.gaSecondOportunities);
        // Reloading the scene reads the save back, so the stored high score must equal the run's
        // truncated score.
        Scene.Load();
        Assert.Equal(score, (int)Data._gameDataHighscore);
    }

    [Fact]
    public void RunBelowTheHighScoreLeavesTheSaveFileAsItWas()
    {
        // The save file as written at start is kept byte for byte, then compared after a run that
        // cannot beat 99999.
        byte[] saved = File.ReadAllBytes(Path.Combine(folder, "allData.dat"));
        Data._gameDataHighscore = 99999;
        Play();
        RideUntilScoreScreen();
        Assert.Equal(saved, File.ReadAllBytes(Path.Combine(folder, "allData.dat")));
    }

    [Fact]
    public void ScoreScreenShowsThisRunAndTheBest()
    {
        // With a best of 3000 and a run past 6000, both the run row and the best row show the red
        // flag and this run's score.
        Data._gameDataHighscore = 3000;
        Play();
        Ride(500, 1);
        while (Data.playerData.score < 6000)
        {
            Step(1);
        }
        RideUntilScoreScreen();
        Step(1);
        string score = ((int)Data.playerData.score).ToString();
        Assert.Equal("RED", Child("RunFlag").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(score, Child("RunScore").GetComponent<TextMesh>().text);
        Assert.Equal("RED", Child("BestFlag").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(score, Child("HighScore").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void ReplayPutsTheRunBackToItsStart()
    {
        Play();
        Ride(500, 300);
        RideUntilScoreScreen();
        // The finished run's obstacles and collectables are kept so the test can check that they
        // are destroyed after replay.
        GameObject[] oldGroup = Tagged();
        Click("ButtonReplay");
        // The click alone resets rider, score, avalanche, flag, coin label and scenery, before any
        // engine step.
        Assert.Equal(new Vector3(0, 0, 0), Data.playerData.transform.position);
        Assert.Equal(0, Data.playerData.score);
        Assert.Equal(new Vector3(0, 10, 0), Data.avalancha.transform.position);
        Assert.True(Data.avalancha.transform.GetChild(3).gameObject.activeSelf);
        Assert.Equal("GREEN", Data.scoreFlags.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("0", Child("CoinLabel").GetComponent<TextMesh>().text);
        Assert.Equal(0, Child("BorderLeft1").position.y);
        Assert.Equal(-20, Child("Floor3").position.y);
        Step(1);
        // Unity's == null is true for destroyed objects, so one step later the old ones are gone
        // while new ones exist.
        Assert.All(oldGroup, o => Assert.True(o == null));
        Assert.NotEmpty(Tagged());
        Step(50);
        Assert.True(Showing("GameScreen") && !Showing("PuntuationMenu"));
    }

    [Fact]
    public void SceneryPiecesMoveBelowAndFollowersKeepTheirOffset()
    {
        Play();
        Input.Press(500);
        // Scenery stays put until the rider passes -9.4 in y.
        while (Data.playerData.transform.position.y > -9.4f)
        {
            Assert.Equal(0, Child("BorderLeft1").position.y);
            Step(1);
        }
        Vector3 rider = Data.playerData.transform.position;
        Step(1);
        // The next step moves BorderLeft1 and Floor1 down to -30, below the pieces still ahead.
        Assert.Equal(-30, Child("BorderLeft1").position.y);
        Assert.Equal(-30, Child("Floor1").position.y);
        // The background texture scrolls by half the rider's position.
        Assert.Equal(new Vector2(rider.x / 2, rider.y / 2), Child("Background").GetComponent<Renderer>().material.mainTextureOffset);
        rider = Data.playerData.transform.position;

        Follow follow = Data.gameCamera.GetComponent<Follow>();
        // Move is called directly, without a step, so the rider is still where it was just read: x
        // stays 0 and y is the rider's plus distanceY.
        follow.Move();
        Assert.Equal(new Vector3(0, rider.y + follow.distanceY, 0), follow.transform.position);
        // With followX on and distanceX 1, the camera x becomes the rider's x plus 1.
        follow.followX = true;
        follow.distanceX = 1;
        follow.Move();
        Assert.Equal(rider.x + 1, follow.transform.position.x);
    }

    [Fact]
    public void StunStopsTheRiderForTheGivenSeconds()
    {
        Play();
        Ride(500, 20);
        Data.playerData.Stun(1);
        Vector3 stopped = Data.playerData.transform.position;
        // Stun(1) keeps STUN and the position for at least 48 steps and ends within 50, the count
        // Play uses for its one-second transition.
        Step(48);
        Assert.Equal(PlayerStateEnum.STUN, Data.playerData.stateMachine.index_state);
        Assert.Equal(stopped, Data.playerData.transform.position);
        Step(2);
        Assert.Equal(PlayerStateEnum.MOVING, Data.playerData.stateMachine.index_state);
    }

    [Fact]
    public void PlayerScoreSavesItsHighScoreAndReadsItBack()
    {
        // A new instance that loads after SaveScore must read 2500 back from the file.
        PlayerScore score = new PlayerScore();
        score.LoadScore();
        score.highScore = 2500;
        score.SaveScore();
        PlayerScore later = new PlayerScore();
        later.LoadScore();
        Assert.Equal(2500, later.highScore);
    }

    [Fact]
    public void SaveFileHoldingAnotherTypeIsRefused()
    {
        // Writes a List<int> into data.dat, where PlayerScore expects its own data, so LoadScore
        // must refuse it with a SerializationException.
        using (FileStream file = File.Create(Path.Combine(folder, "data.dat")))
        {
            new BinaryFormatter().Serialize(file, new System.Collections.Generic.List<int> { 1 });
        }
        Assert.Throws<SerializationException>(() => new PlayerScore().LoadScore());
    }
}
