/*
 * Plays the hangman part through Play: keys reveal letters or cost lives, and a round ends in a
 * win with gears or a loss with the answer. A later start shows the saved gears. The buttons on
 * the end and pause panels lead through the loading scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HangmanTests
{
    /// <summary>
    /// A gear that was earned is white and one that was not is clear, so this counts the gears
    /// earned in the last win.
    /// </summary>
    static int Gears => new[] { "Gear1", "Gear2", "Gear3" }.Count(g => Play.Object(g).GetComponent<Image>().color.Equals(Color.white));

    [Fact]
    public void KeysShowLettersOrTakeLivesAndAllFoundWins()
    {
        Play.Round("Space", 1);
        Play.ToHangman();
        var word = HangmanController.Instance.GetWord();
        // This is the first letter of the alphabet that is not in the word, so pressing it is
        // always a miss.
        var miss = "abcdefghijklmnopqrstuvwxyz".First(c => !word.Contains(c));

        Play.Do("key " + miss);
        Assert.False(Play.Shown("Life5"));
        Assert.True(Play.Shown("Life4"));
        Assert.True(Play.Playing("HangmanController"));
        // Pressing the same wrong key again only reports that it is locked, and Life4 is still
        // shown, so the miss is not counted twice.
        Assert.Contains("is locked", Play.Output("key " + miss));
        Assert.True(Play.Shown("Life4"));

        var letter = Play.Hidden[0];
        Play.Do("key " + letter);
        var boxes = Engine.Objects.Select(o => o.GetComponent<BoxCharScript>()).Where(b => b != null);
        // Every box that holds the pressed letter shows it through its first child, however many
        // times the letter appears.
        Assert.All(boxes.Where(b => b.GetChar() == letter), b => Assert.True(b.transform.GetChild(0).gameObject.activeSelf));
        Assert.False(Play.Shown("WinPanel"));

        Play.Solve();
        Assert.True(Play.Shown("WinPanel"));
        Assert.Equal(" - " + word + " - ", Play.Text("Word"));
        Assert.Equal(3, Gears);
        Assert.False(Play.Playing("HangmanPanel"));
    }

    [Fact]
    public void GearsDropOneForUnderTenSecondsAndOneForUnderTwoLives()
    {
        // Each case sets the elapsed jump time directly. Nine seconds costs one gear. Four misses
        // leave one of five lives and cost one gear. Both together leave one gear.
        foreach (var (seconds, misses, gears) in new[] { (9f, 0, 2), (60f, 4, 2), (9f, 4, 1) })
        {
            Play.Round("Space", 1);
            Play.ToHangman();
            GameController.Instance.countTimeJump = seconds;
            Play.Solve(misses);
            Assert.True(Play.Shown("WinPanel"));
            Assert.Equal(gears, Gears);
        }
    }

    [Fact]
    public void LetterThatAppearsTwiceCountsTwiceAndWins()
    {
        // Words are random, so new rounds start until a hidden letter appears twice. Solve presses
        // each distinct letter once, so one press must reveal every copy for the round to end in a
        // win. The loop gives up after 50 rounds.
        for (int round = 0; ; round++)
        {
            Play.Round("Technology", 2, (2, 0, 1));
            var word = HangmanController.Instance.GetWord();
            if (Play.Hidden.Any(c => word.Count(w => w == c) > 1)) break;
            Assert.True(round < 50);
        }
        Play.ToHangman();
        Play.Solve();
        Assert.True(Play.Shown("WinPanel"));
    }

    [Fact]
    public void FiveMissesLoseAndShowTheAnswer()
    {
        Play.Round("Body", 1);
        Play.ToHangman();
        Play.Solve(misses: 5);
        Assert.True(Play.Shown("LosePanel"));
        Assert.False(Play.Shown("WinPanel"));
        Assert.Equal("- Answer is : " + HangmanController.Instance.GetWord() + " - ", Play.Text("Answer"));
        Assert.False(Play.Playing("HangmanPanel"));
    }

    [Fact]
    public void ProgressIsSavedAndShownAfterStartingAgain()
    {
        Play.Round("Body", 1);
        Play.ToHangman();
        Play.Solve(misses: 4);

        // Starting again does not delete the file, so the saved gears come back: four misses leave
        // two gears, and Stage2 opens.
        Program.Start();
        Play.Do("click Play", "click Body");
        Assert.Equal(new[] { Color.white, Color.white, Color.clear }, Play.Object("Stage1").GetComponent<StageButtonScript>().gearList.Select(g => g.color));
        Assert.True(Play.Open("Stage2"));
    }

    [Fact]
    public void PauseResumeHomeRestartAndNextGoThroughLoading()
    {
        Play.Round("Space", 1);
        Play.Do("drag -1 -1", "release", "click Pause", "wait 2");
        Assert.True(Play.Shown("PausePanel"));
        Assert.Equal("59", Play.Text("Timer"));
        Play.Do("click Resume", "wait 2");
        Assert.False(Play.Shown("PausePanel"));
        Assert.Equal("57", Play.Text("Timer"));

        Play.ToHangman();
        Play.Solve(misses: 5);
        Play.Do("click Restart");
        Assert.Equal("Loading", Engine.scene);
        Play.Do("wait 3.1");
        Assert.Equal("GamePlay", Engine.scene);
        Assert.False(Play.Shown("LosePanel"));

        Play.ToHangman();
        Play.Solve();
        Play.Do("click Next", "wait 3.1");
        Assert.Equal("GamePlay", Engine.scene);
        // Next moves from stage 1 to stage 2 of Space, so the new word comes from the list at
        // topic index 0, stage index 1.
        Assert.Contains(HangmanController.Instance.GetWord(), DataManager.wordsData.Items[0].words[1].words);

        Play.Do("click Pause", "click Home");
        Assert.Equal("Loading", Engine.scene);
        Play.Do("wait 3.1");
        Assert.Equal("Main", Engine.scene);
    }

    [Fact]
    public void NextAfterTheSecondStageGoesHome()
    {
        Play.Round("Space", 2, (0, 0, 3));
        Play.ToHangman();
        Play.Solve();
        Play.Do("click Next", "wait 3.1");
        Assert.Equal("Main", Engine.scene);
    }
}
