/*
 * Tests obstacle behaviour by driving the scene through SceneTest: each test starts from a
 * playing, riding player, spawns obstacle groups from the generator's prefab array, touches
 * objects with Engine.Contact or SendMessage, then advances with Step. It checks counters in Data
 * and the tracker, the camera offset and the text collected in log. Objects are looked up by name
 * with GameObject.Find, which returns the first active match, so the groups already in the scene
 * decide which Tree, Coin or Trigger a test touches. xUnit builds a new instance for each test, so
 * the constructor's Play and Ride run before every one.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ObstacleTests : SceneTest
{
    /// <summary>
    /// The rider is the player's child named Collider. It is the default other side of Contact, and
    /// the only object the pickups and triggers answer to.
    /// </summary>
    static GameObject Rider => Data.playerData.transform.Find("Collider").gameObject;
    /// <summary>
    /// The camera's local offset: the tests read any nonzero value as a shake in progress and zero
    /// as at rest.
    /// </summary>
    static Vector3 CameraOffset => Camera.main.transform.localPosition;

    public ObstacleTests()
    {
        Play();
        Ride(500, 20);
    }

    /// <summary>
    /// Instantiates a group as GroupObstaclesGeneratorData.Generate does.
    /// </summary>
    static GameObject Spawn(int index)
    {
        // Indices as the tests use them: 0 starts with a coin, 1 holds trees, 2 a rock, 3 a magnet
        // followed by a coin, and 5 a snowball. Each copy is placed at the generator's own
        // position.
        GroupObstaclesGeneratorData generator = Data.groupObstacleGeneratorData;
        return Object.Instantiate(generator.arrayGroupObstacles[index], generator.transform.position, Quaternion.identity).gameObject;
    }

    /// <summary>
    /// The named object is the first active match in Engine.Objects, and a name with no active
    /// match passes null on. The result is whatever Engine.Contact returns.
    /// </summary>
    static bool Contact(string name, GameObject other = null) => Engine.Contact(GameObject.Find(name), other ?? Rider);

    static List<string> Groups()
    {
        List<string> names = new List<string>();
        // Only active objects tagged Untagged are counted. Names repeat when a group is spawned
        // twice, so callers compare sets or counts.
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Untagged"))
        {
            if (go.GetComponent<GroupObstacles>() != null)
            {
                names.Add(go.name);
            }
        }
        return names;
    }

    [Fact]
    public void TriggerSpawnsTheNextGroupAndTheDestroyerRemovesWhatPassed()
    {
        GameObject trigger = GameObject.Find("Trigger");
        GameObject group = trigger.transform.parent.gameObject;
        // Touching the trigger destroys it, so the old reference now compares equal to null.
        Assert.True(Contact("Trigger"));
        Assert.True(trigger == null);
        // After that, the only Trigger left to find belongs to the new group, whose parent must
        // sit at the generator's position.
        Assert.Equal(Data.groupObstacleGeneratorData.transform.position, GameObject.Find("Trigger").transform.parent.position);

        GameObject destroyer = GameObject.Find("Destroyer");
        // Each contact must take the first child out of the group, or this loop never ends. The
        // group stays while any child is left and goes once the last one is removed.
        while (group.transform.childCount > 1)
        {
            Engine.Contact(group.transform.GetChild(0).gameObject, destroyer);
            Assert.True(group != null);
        }
        Engine.Contact(group.transform.GetChild(0).gameObject, destroyer);
        Assert.True(group == null);
    }

    [Fact]
    public void FlagPicksTheDifficultyRangeAndTheSnowballTheSpecialGroups()
    {
        // The private flag is set by reflection. If the field is renamed, GetField gives null and
        // SetValue throws.
        FieldInfo flag = typeof(ScoreFlags).GetField("_indexFlagEnum", BindingFlags.NonPublic | BindingFlags.Instance);
        // Each case pairs a flag and the snowball state with the exact set of group names Generate
        // may produce. With the snowball on, only the special groups are allowed.
        var cases = new (FlagEnum flag, bool snowBall, string[] groups)[]
        {
            (FlagEnum.GREEN, false, new[] { "CoinLine", "TreePair" }),
            (FlagEnum.BLUE, false, new[] { "CoinLine", "TreePair", "RockPass", "MagnetBonus" }),
            (FlagEnum.RED, false, new[] { "RockPass", "MagnetBonus", "Forest", "SnowBallBonus" }),
            (FlagEnum.BLACK, false, new[] { "Forest", "SnowBallBonus" }),
            (FlagEnum.BLACK, true, new[] { "Slalom", "Treasure" }),
        };
        foreach (var c in cases)
        {
            // Every group left over from the start or the previous case is removed first, so
            // Groups sees only what this case generated.
            Data.destroyerData.DestroyAll();
            foreach (GameObject go in GameObject.FindGameObjectsWithTag("Untagged"))
            {
                if (go.GetComponent<GroupObstacles>() != null)
                {
                    Object.Destroy(go);
                }
            }
            Step(1);
            flag.SetValue(Data.scoreFlags, c.flag);
            Data.playerData.snowBallEnabled = c.snowBall;
            // The set comparison passes only if each listed group comes up at least once in these
            // 80 calls and no other group does.
            for (int i = 0; i < 80; i++)
            {
                Data.groupObstacleGeneratorData.Generate();
            }
            Assert.Equal(new HashSet<string>(c.groups), new HashSet<string>(Groups()));
        }
    }

    [Fact]
    public void PlainObstacleShakesTheCameraOnTheFirstContactOnly()
    {
        Spawn(2);
        Contact("Rock");
        Step(1);
        // The first contact with the rock shakes the camera, and the shake is over within the next
        // ten steps.
        Assert.NotEqual(new Vector3(0, 0, 0), CameraOffset);
        Step(10);
        Assert.Equal(new Vector3(0, 0, 0), CameraOffset);
        // A second contact with the same rock leaves the camera at rest.
        Contact("Rock");
        Step(1);
        Assert.Equal(new Vector3(0, 0, 0), CameraOffset);
    }

    [Fact]
    public void TreeHitShakesCountsAndReportsItsAchievements()
    {
        Spawn(1);
        Contact("Tree");
        Assert.Equal(1, Data.achievements.treesHit);
        Assert.Equal(1, Data.tracker.gaEndGameInfo.gaTimesHit);
        Assert.Contains("Choques en una partida = 1", log.ToString());
        Step(1);
        Assert.NotEqual(new Vector3(0, 0, 0), CameraOffset);
        Assert.Contains("ACHIEVEMENT_ID_TOOTHLESS", log.ToString());

        // The count is set just below the next achievements, so one or a few more hits reach them.
        Data.achievements.treesHit = 9;
        Contact("Tree");
        Step(1);
        Assert.Contains("ACHIEVEMENT_ID_WITHOUT_HANDS", log.ToString());
        Data.achievements.treesHit = 24;
        Contact("Tree");
        Contact("Tree");
        Contact("Tree");
        Step(1);
        Assert.Contains("ACHIEVEMENT_ID_MR_TREE", log.ToString());
        // Three contacts take the count from 24 only to 26, so one of them is not counted.
        Assert.Equal(26, Data.achievements.treesHit);
    }

    [Fact]
    public void TreeHitTwiceInOneContactCountsOnce()
    {
        GameObject tree = Spawn(1).transform.GetChild(0).gameObject;
        Step(1);
        // The messages are sent directly so that two enters arrive before one exit. This counts as
        // one tree hit but two hits in the tracker.
        tree.SendMessage("OnCollisionEnter2D", new Collision2D(Rider.GetComponent<Collider2D>()));
        tree.SendMessage("OnCollisionEnter2D", new Collision2D(Rider.GetComponent<Collider2D>()));
        tree.SendMessage("OnCollisionExit2D", new Collision2D(Rider.GetComponent<Collider2D>()));
        Assert.Equal(1, Data.achievements.treesHit);
        Assert.Equal(2, Data.tracker.gaEndGameInfo.gaTimesHit);
    }

    [Fact]
    public void UnderTheSnowballATreeFallsAndMovesBehindAndSlowsOnlyWithoutIt()
    {
        GameObject group = Spawn(1);
        Data.playerData.snowBallEnabled = true;
        Step(1);
        GameObject tree = group.transform.GetChild(0).gameObject;
        // With the snowball on, the tree's box collider is a trigger after one step.
        Assert.True(tree.GetComponent<BoxCollider2D>().isTrigger);
        Vector2 speed = Data.playerData.velocity;
        Engine.Contact(tree, Rider);
        Assert.True(tree.GetComponent<Animator>().GetBool("isFall"));
        Assert.Equal(speed, Data.playerData.velocity);
        Step(20);
        // Running into the tree makes it fall and leaves the rider's velocity unchanged. Twenty
        // steps later the tree's z is the rider's plus 5.
        Assert.Equal(Data.playerData.transform.position.z + 5, tree.transform.position.z);

        Data.playerData.snowBallEnabled = false;
        speed = Data.playerData.velocity;
        Engine.Contact(group.transform.GetChild(1).gameObject, Rider);
        // Without the snowball, hitting the second tree halves the velocity, so (4, -2) would
        // become (2, -1).
        Assert.Equal(speed * 0.5f, Data.playerData.velocity);
    }

    [Fact]
    public void CoinIsPickedUpAndRemovedWhenItsFlashEnds()
    {
        GameObject coin = Spawn(0).transform.GetChild(0).gameObject;
        Step(1);
        Engine.Contact(coin, Rider);
        Assert.True(coin.GetComponent<AudioSource>().isPlaying);
        Assert.False(coin.GetComponent<SpriteRenderer>().enabled);
        Assert.True(coin.transform.Find("Flash").gameObject.activeSelf);
        Assert.Equal(1, Data.playerData.coinsPicked);
        Assert.Equal("1", GameObject.Find("CoinLabel").GetComponent<TextMesh>().text);
        Assert.True(GameObject.Find("CoinParticles").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(1, Data.tracker.gaEndGameInfo.gaCoinsPicked);
        // The coin is still there 14 steps after pickup and is gone at the 15th.
        Step(14);
        Assert.True(coin != null);
        Step(1);
        Assert.True(coin == null);
    }

    [Fact]
    public void MagnetPullsCoinsInItsRangeFor15Seconds()
    {
        GameObject group = Spawn(3);
        // Starting from 4, so one pickup makes the count 5.
        Data.achievements.magnetsObtained = 4;
        Contact("Magnet");
        Assert.False(group.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled);
        Assert.False(group.transform.GetChild(0).GetChild(0).gameObject.activeSelf);
        Assert.Equal(5, Data.achievements.magnetsObtained);
        Step(1);
        Assert.True(Showing("MagnetRange"));
        Assert.True(GameObject.Find("MagnetParticles").GetComponent<ParticleSystem>().isPlaying);
        Assert.Contains("ACHIEVEMENT_ID_MAGNETIZED", log.ToString());

        Data.playerData.Stun(20);
        GameObject coin = group.transform.GetChild(1).gameObject;
        Vector2 start = coin.transform.position;
        // Touching the coin with MagnetRange starts the pull: the coin moves 0.2 toward the rider
        // in one step and is within 0.1 of the rider after 100 more.
        Engine.Contact(coin, GameObject.Find("MagnetRange"));
        Step(1);
        Assert.Equal(0.2f, Vector2.Distance(start, coin.transform.position), 4);
        Step(100);
        Assert.True(Vector2.Distance(coin.transform.position, Data.playerData.transform.position) < 0.1f);
        // Once the coin has reached the rider it stops following, so moving the rider 1 along x
        // leaves the coin where it was.
        Data.playerData.transform.position += new Vector3(1, 0, 0);
        Vector3 stopped = coin.transform.position;
        Step(1);
        Assert.Equal(stopped, coin.transform.position);

        // Counting steps since the pickup, 1 + 1 + 100 + 1 + 648 = 751 still shows the range, and
        // two more, 753, do not.
        Step(648);
        Assert.True(Showing("MagnetRange"));
        Step(2);
        Assert.False(Showing("MagnetRange"));
    }

    [Fact]
    public void MagnetCountStopsAt16()
    {
        // The pickup takes the count from 15 to 16 and reports MAGNET_MAN. A second Contact leaves
        // the count at 16.
        Data.achievements.magnetsObtained = 15;
        Spawn(3);
        Contact("Magnet");
        Step(1);
        Assert.Contains("ACHIEVEMENT_ID_MAGNET_MAN", log.ToString());
        Spawn(3);
        Step(1);
        Contact("Magnet");
        Assert.Equal(16, Data.achievements.magnetsObtained);
    }

    [Fact]
    public void SnowballPickupTurnsItOnFor15Seconds()
    {
        Spawn(5);
        Transform collider = Rider.transform;
        TrailRenderer trail = GameObject.Find("CenterTrail").GetComponent<TrailRenderer>();
        Contact("SnowBall");
        Assert.False(GameObject.Find("SnowBall").GetComponent<SpriteRenderer>().enabled);
        Step(1);
        Assert.False(collider.GetComponent<BoxCollider2D>().enabled);
        Assert.True(collider.GetComponent<CircleCollider2D>().enabled);
        Assert.Equal(1, trail.startWidth);
        Assert.True(GameObject.Find("SnowParticles").GetComponent<ParticleSystem>().isPlaying);
        Assert.Contains("ACHIEVEMENT_ID_SNOWBALL", log.ToString());
        Assert.Equal(1, Data.tracker.gaEndGameInfo.gaSnowBallTimes);

        // Counting from the pickup, 1 + 752 = 753 steps end the snowball: the box collider comes
        // back, the circle one goes, the trail narrows from 1 to 0.1 and the effects hide.
        Step(752);
        Assert.True(collider.GetComponent<BoxCollider2D>().enabled);
        Assert.False(collider.GetComponent<CircleCollider2D>().enabled);
        Assert.Equal(0.1f, trail.startWidth);
        Assert.False(Showing("SnowBallEffects"));
    }

    [Fact]
    public void UnbrokenBonusTurnsTheSnowballOnAndAHitStartsItAgain()
    {
        Step(280);
        // A hit after 280 steps restarts the wait: 400 steps later the snowball is still off, and
        // 300 steps after that it is on.
        Data.playerData.playerHit = true;
        Step(400);
        Assert.False(Data.playerData.snowBallEnabled);
        Step(300);
        Assert.True(Data.playerData.snowBallEnabled);
    }

    [Fact]
    public void OnlyTheRiderPicksUpAndTriggers()
    {
        Spawn(3);
        Spawn(1);
        Step(1);
        int groups = Groups().Count;
        // Contacts made by a tree or a coin instead of the rider change nothing: no coin is
        // counted, the magnet stays visible and uncounted, and no new group is spawned.
        Contact("Coin", GameObject.Find("Tree"));
        Contact("Magnet", GameObject.Find("Tree"));
        Contact("Trigger", GameObject.Find("Coin"));
        Assert.Equal(0, Data.playerData.coinsPicked);
        Assert.True(GameObject.Find("Magnet").GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(0, Data.achievements.magnetsObtained);
        Assert.Equal(groups, Groups().Count);
    }
}
