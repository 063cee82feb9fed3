/*
 * Checks the first start of the scene, which writes a zeroed save, signs the local user in and
 * shows the menu, and then that values stored with SaveAllData come back after a reload. Also
 * checks a sprite button's pressed and released states.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void FirstStartCreatesZeroedSaveThatLaterStartsLoad()
    {
        Assert.True(File.Exists(Path.Combine(folder, "allData.dat")));
        Assert.True(Social.localUser.authenticated);
        Assert.True(Showing("Menu") && !Showing("GameScreen"));
        Assert.Equal(0, Data._globalMoney);
        Assert.Equal(0, Data._gameDataHighscore);

        Play();
        Data._globalMoney = 7;
        // The rider's highScore is what the reload returns as _gameDataHighscore.
        Data.playerData.highScore = 4321;
        Data.achievements.treesHit = 3;
        Data.achievements.magnetsObtained = 2;
        Data.SaveAllData();
        Scene.Load();

        Assert.Equal(7, Data._globalMoney);
        Assert.Equal(4321, Data._gameDataHighscore);
        Assert.Equal(3, Data.achievements.treesHit);
        Assert.Equal(2, Data.achievements.magnetsObtained);
        Assert.True(Showing("Menu"));
    }

    [Fact]
    public void SpriteButtonShowsPressedSpriteAndSoundThenReleasedSprite()
    {
        GameObject button = GameObject.Find("ButtonAchievement");
        SpriteRenderer sprite = button.GetComponent<SpriteRenderer>();
        ButtonAction action = button.GetComponent<ButtonAction>();

        // Mouse down swaps in the pressed sprite and plays the button's sound; mouse up restores
        // the released sprite.
        button.SendMessage("OnMouseDown");
        Assert.Same(action.button_down, sprite.sprite);
        Assert.True(button.GetComponent<AudioSource>().isPlaying);

        button.SendMessage("OnMouseUp");
        Assert.Same(action.button_up, sprite.sprite);
    }
}
