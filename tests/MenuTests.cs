/*
 * Checks the menu scene as the player sees it: which panels show, the music toggle and click
 * sound, and the stage buttons that reflect saved gears per topic.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// These are the colors of a stage button's gear images. White means earned and clear means
    /// not.
    /// </summary>
    static Color[] Gears(string stage) => Play.Object(stage).GetComponent<StageButtonScript>().gearList.Select(g => g.color).ToArray();

    [Fact]
    public void HomeScreenOpensWithSavedProgressAndOnlyStageOneOpen()
    {
        Play.Start((0, 0, 2));

        Assert.Equal("Main", Engine.scene);
        Assert.True(Play.Shown("Play") && Play.Shown("Settings"));
        Assert.False(Play.Shown("TopicsPanel") || Play.Shown("SettingPanel") || Play.Shown("TopicPanel"));
        // Single throws unless there is exactly one topic with exactly one stage, so the one saved
        // record is the only progress.
        Assert.Equal(2, DataManager.GetPlayerData().topicData.Single().gearData.Single().gear);
        Assert.True(Play.Open("Stage1"));
        // Even with progress saved for topic 0, only Stage1 can be pressed before a topic is
        // opened.
        Assert.False(Play.Open("Stage2"));
    }

    [Fact]
    public void MenuPanelsOpenAndClose()
    {
        Play.Start();

        Play.Do("click Settings");
        Assert.True(Play.Shown("SettingPanel") && Play.Shown("HomePanel"));
        Play.Do("click CloseSettings");
        Assert.False(Play.Shown("SettingPanel"));

        Play.Do("click Play");
        Assert.True(Play.Shown("TopicsPanel"));
        Assert.False(Play.Shown("HomePanel"));
        Play.Do("click Technology");
        Assert.True(Play.Shown("TopicPanel"));
        Assert.False(Play.Shown("TopicsPanel"));
        Play.Do("click BackToTopics");
        Assert.True(Play.Shown("TopicsPanel"));
        Assert.False(Play.Shown("TopicPanel"));
    }

    [Fact]
    public void MusicTurnsOffAndOnAndButtonsClick()
    {
        Play.Start();
        Assert.True(Play.Playing("Music"));
        Assert.False(Play.Playing("Settings"));

        Play.Do("click Settings", "click MusicOff");
        Assert.True(Play.Playing("Settings"));
        // The click sound comes from the AudioSource on the Settings object, while the Music
        // source stops.
        Assert.Equal("click", Play.Object("Settings").GetComponent<AudioSource>().clip.name);
        Assert.False(Play.Playing("Music"));
        Play.Do("click MusicOn");
        Assert.True(Play.Playing("Music"));
    }

    [Fact]
    public void TopicShowsItsPictureNameAndSavedGears()
    {
        Play.Start((1, 0, 2));

        Play.Do("click Play", "click Body");
        Assert.Equal("BODY", Play.Text("TopicName"));
        Assert.True(Play.Shown("TopicPicBody"));
        Assert.False(Play.Shown("TopicPicSpace") || Play.Shown("TopicPicTechnology"));
        Assert.Equal(new[] { Color.white, Color.white, Color.clear }, Gears("Stage1"));
        Assert.True(Play.Open("Stage2"));

        Play.Do("click BackToTopics", "click Space");
        Assert.Equal("SPACE", Play.Text("TopicName"));
        // Progress belongs to its topic. Space has none, so all its gears are clear and Stage2
        // stays closed, unlike Body.
        Assert.All(Gears("Stage1"), c => Assert.Equal(Color.clear, c));
        Assert.False(Play.Open("Stage2"));
    }

    [Fact]
    public void LockedStageButtonDoesNothing()
    {
        Play.Start();
        Play.Do("click Play", "click Space");

        Assert.Contains("Stage2 is locked", Play.Output("click Stage2"));
        // This waits longer than the three-second loading, so the scene staying Main shows that no
        // load began.
        Play.Do("wait 4");
        Assert.Equal("Main", Engine.scene);
    }
}
