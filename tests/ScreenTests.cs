/*
 * Drives the menu and screen changes of the loaded scene: the Play transition, the tutorial on the
 * first run, pausing by lifting the finger, quitting from pause or the score screen, the shop, and
 * the ranking and achievement views. Screen state is read from whether named objects exist. Timing
 * is checked at fixed step counts inside the 51-step transition, so changing the transition length
 * moves these assertions.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : SceneTest
{
    [Fact]
    public void PlayGoesThroughTheTransitionToTheGameScreen()
    {
        // A best set before Play must be copied to the rider's highScore.
        Data._gameDataHighscore = 1234;
        Click("ButtonPlay");
        // At step 20 the menu is still under the transition; by step 30 the game screen has
        // replaced it; by step 51 the transition is gone and a first CoinLine or TreePair has
        // spawned.
        Step(20);
        Assert.True(Showing("Transition") && Showing("Menu") && !Showing("GameScreen"));
        Step(10);
        Assert.True(Showing("GameScreen") && !Showing("Menu") && Showing("Transition"));
        Step(21);
        Assert.False(Showing("Transition"));
        Assert.NotNull(GameObject.Find("CoinLine") ?? GameObject.Find("TreePair"));
        Assert.Equal(1234, Data.playerData.highScore);
    }

    [Fact]
    public void TutorialHoldsTheAvalancheUntilTheFirstTouchAndHidesAt500Points()
    {
        Play();
        Assert.True(Showing("Tutorial") && Showing("Hint"));
        // The avalanche stays inactive until the first touch, which also hides the hint and, a
        // step later, sets InicioPartida on the tutorial camera's animator.
        Assert.False(Data.avalancha.gameObject.activeSelf);

        Ride(500, 1);
        Assert.False(Showing("Hint"));
        Assert.True(Data.avalancha.gameObject.activeSelf);
        Step(1);
        Assert.True(Data.screencontroller.Tutorial_Camera.GetComponent<Animator>().GetBool("InicioPartida"));

        // The tutorial stays until 500 points and is gone one step later.
        while (Data.playerData.score < 500)
        {
            Assert.True(Showing("Tutorial"));
            Step(1);
        }
        Step(1);
        Assert.False(Showing("Tutorial"));
    }

    [Fact]
    public void LiftingTheFingerPausesAndContinueResumes()
    {
        Play();
        Ride(500, 20);
        // Lifting the finger shows Pause within two steps, stops time and the rider's sound, and
        // holds the position.
        Input.Lift();
        Step(2);
        Assert.True(Showing("Pause"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Data.playerData.transform.GetChild(0).GetComponent<AudioSource>().isPlaying);
        Vector3 stopped = Data.playerData.transform.position;
        Step(10);
        Assert.Equal(stopped, Data.playerData.transform.position);

        // The touch is back down before Continue, so time resumes at 1 and the score grows again.
        Input.Press(500);
        Click("ContinueButton");
        Assert.False(Showing("Pause"));
        Assert.Equal(1, Time.timeScale);
        float score = Data.playerData.score;
        Step(10);
        Assert.True(Data.playerData.score > score);
    }

    [Fact]
    public void PauseIsNotRequestedWhileATransitionRuns()
    {
        Play();
        Ride(500, 20);
        // During a transition started by hand, a lift stops the sound but Pause only shows once
        // the transition's 51 steps are over.
        Data.screencontroller.SetScreenEnum = ScreenEnum.GAME;
        Data.screencontroller.StartTransition();
        Input.Lift();
        Step(10);
        Assert.False(Showing("Pause"));
        Assert.False(Data.playerData.transform.GetChild(0).GetComponent<AudioSource>().isPlaying);
        Step(41);
        Assert.True(Showing("Pause"));
    }

    [Fact]
    public void QuitFromPauseAsksThenGoesToTheMenuResettingTheRun()
    {
        Play();
        Ride(500, 20);
        Input.Lift();
        Step(2);
        Click("ButtonGoMenuPause");
        Assert.True(Showing("Popup"));
        // No closes only the popup and leaves the game paused; Yes goes through the transition to
        // the menu with the run reset.
        Click("ButtonNo");
        Assert.True(!Showing("Popup") && Showing("Pause"));
        Assert.Equal(0, Time.timeScale);

        Click("ButtonGoMenuPause");
        Click("ButtonYes");
        Step(51);
        Assert.True(Showing("Menu") && !Showing("GameScreen") && !Showing("Pause") && !Showing("Popup"));
        Assert.Equal(0, Data.playerData.score);
        Assert.Equal(new Vector3(0, 0, 0), Data.playerData.transform.position);
    }

    [Fact]
    public void MenuFromTheScoreScreenGoesThroughTheTransition()
    {
        Play();
        RideUntilScoreScreen();
        // After 20 steps the score screen is still shown; by step 51 the menu has replaced it.
        Click("ButtonGoMenuEnd");
        Step(20);
        Assert.True(Showing("PuntuationMenu") && !Showing("Menu"));
        Step(31);
        Assert.True(Showing("Menu") && !Showing("PuntuationMenu") && !Showing("GameScreen"));
    }

    [Fact]
    public void ShopShowsTheClosetThroughTheTransition()
    {
        Click("ButtonShop");
        Step(20);
        // The closet appears only after the transition has finished.
        Assert.False(Showing("Closet"));
        Step(31);
        Assert.True(Showing("Closet") && !Showing("Transition"));
    }

    [Fact]
    public void RankingAndAchievementsShowWhatThePlayerReported()
    {
        // A step runs between setting these values and clicking the buttons, which log the best of
        // 4200 and the TOOTHLESS achievement for a hit tree.
        Data.achievements.ReportHighScore(4200);
        Data.achievements.treesHit = 1;
        Step(1);
        Click("ButtonRanking");
        Click("ButtonAchievement");
        Assert.Contains("leaderboard LEADERBOARD_ID_ARCADE: best 4200", log.ToString());
        Assert.Contains("achievements: ACHIEVEMENT_ID_TOOTHLESS", log.ToString());
    }
}
