/*
 * Checks the jumping round: loading time, setting up the word, launching by pulling, platforms
 * that appear one by one, the hint item, the countdown and falling. Each test starts with
 * Play.Round, which clicks from the menu into GamePlay.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
    static GameController Game => GameController.Instance;

    [Fact]
    public void StageOpensTheRoundAfterThreeSecondsOfLoading()
    {
        Play.Start();
        Play.Do("click Play", "click Space", "click Stage1");
        Assert.Equal("Loading", Engine.scene);
        // The loading takes three seconds: after 2.9 s the scene is still Loading, and by 3.1 s it
        // is GamePlay.
        Play.Do("wait 2.9");
        Assert.Equal("Loading", Engine.scene);
        Play.Do("wait 0.2");
        Assert.Equal("GamePlay", Engine.scene);
    }

    [Fact]
    public void RoundSetsUpTheWordOfTheTopicAndStage()
    {
        // The saved gear on Body stage 1 unlocks stage 2.
        Play.Round("Body", 2, (1, 0, 1));

        var word = HangmanController.Instance.GetWord();
        var shown = HangmanController.Instance.specialChar;
        Assert.Contains(word, DataManager.wordsData.Items[1].words[1].words);
        Assert.Equal("1_body", Play.Object("Background1").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("CATEGORY: BODY", Play.Text("Category"));
        var boxes = Engine.Objects.Select(o => o.GetComponent<BoxCharScript>()).Where(b => b != null).ToList();
        Assert.Equal(word, string.Concat(boxes.Select(b => b.GetChar())));
        // Only boxes that hold the special character show their letter at the start.
        Assert.All(boxes, b => Assert.Equal(b.GetChar() == shown, b.transform.GetChild(0).gameObject.activeSelf));
        var keys = Enumerable.Range(0, 25).Select(i => Play.Object("Keyboard").transform.GetChild(i).GetComponent<CustomKeyboardScript>().GetChar());
        // The keyboard has 25 keys, because the key for the special character is left out.
        Assert.Equal("abcdefghijklmnopqrstuvwxyz".Replace(shown.ToString(), ""), string.Concat(keys));
    }

    [Fact]
    public void PullLaunchesTheCharacterOntoTheNextPlatform()
    {
        Play.Round("Space", 1);
        var camera = Play.Object("Main Camera").transform.position.x;

        // Aim picks a pull down and to the left, at least about 2.5 long, that throws the
        // character up and right onto the platform.
        Play.Do(Play.Aim(Play.Platforms[1]));
        Assert.True(Play.Playing("PlayerController"));
        var line = Play.Object("TrajectoryLine").GetComponent<LineRenderer>();
        // The trajectory preview is drawn before release, with its twentieth point more than a
        // unit to the right.
        Assert.True(line.GetPosition(19).x > line.GetPosition(0).x + 1);
        Play.Do("release", "wait 0.1");
        Assert.True(Play.Player.GetComponent<Rigidbody2D>().velocity.x > 0);
        Play.Do("wait 2");
        // It lands 0.75 above the platform's center, the same height that StandOn uses, and
        // landing sets the velocity to zero.
        Assert.Equal(Play.Platforms[1].transform.position.y + 0.75f, Play.Player.transform.position.y, 2);
        Assert.Equal(Vector2.zero, Play.Player.GetComponent<Rigidbody2D>().velocity);
        Assert.True(Play.Object("Main Camera").transform.position.x > camera + 4);
    }

    [Fact]
    public void ShortOrRightwardPullGivesNoLaunch()
    {
        Play.Round("Space", 1);
        // The first pull is about 1.4 long, shorter than Aim ever gives. The second is long enough
        // but points right. Neither one moves the character from its start at (0, 0.75).
        foreach (var pull in new[] { "drag -1 -1", "drag 2 -2.5" })
        {
            Play.Do(pull, "release", "wait 1");
            Assert.Equal(new Vector2(0, 0.75f), (Vector2)Play.Player.transform.position);
        }
    }

    [Fact]
    public void PlatformsShowOneByOneAndTheLastOpensTheHangman()
    {
        Play.Round("Technology", 1);
        var platforms = Play.Platforms;
        Assert.Equal(6, platforms.Count);
        for (int i = 1; i < 6; i++)
        {
            var (x, y) = (platforms[i].transform.position.x, platforms[i].transform.position.y);
            // Each platform is 6 to 9 units to the right of the one before it, and no higher than
            // the first.
            Assert.InRange(x - platforms[i - 1].transform.position.x, 6, 9);
            Assert.InRange(y, -1.5f, 0);
            Assert.True(platforms[i].activeSelf);
            if (i < 5) Assert.False(platforms[i + 1].activeSelf);
            Play.StandOn(platforms[i]);
        }
        // StandOn already waited 0.1 s, so the hangman opens after about one second on the last
        // platform, not before.
        Play.Do("wait 0.9");
        Assert.False(Play.Shown("HangmanPanel"));
        Play.Do("wait 0.2");
        Assert.True(Play.Shown("HangmanPanel"));
        Assert.Equal(GAME_MODE.Hangman, Game.mode);
        Assert.True(Play.Playing("HangmanPanel"));
        Assert.False(Play.Playing("GameMusic"));

        // Going back to an earlier platform closes the hangman and returns to jumping.
        Play.StandOn(platforms[4]);
        Assert.False(Play.Shown("HangmanPanel"));
        Assert.Equal(GAME_MODE.Jump, Game.mode);
    }

    [Fact]
    public void HintItemShowsALetterOfTheWordForThreeSeconds()
    {
        Play.Round("Space", 2, (0, 0, 1));
        // After a pull and release, the character is set onto the item, and a trigger picks it up
        // within the next frames.
        Play.Do("drag -1 -2.4", "release");
        Play.Player.transform.position = Play.Object("HintItem").transform.position;
        Play.Do("wait 0.1");

        Assert.True(Play.Shown("HintLetter"));
        Assert.Contains(Play.Text("HintLetter").ToLower(), HangmanController.Instance.GetWord());
        Assert.True(Play.Playing("HintItem"));
        Play.Do("wait 2");
        Assert.True(Play.Shown("HintLetter"));
        // At 2.1 s the letter still shows, and by 3.3 s it is gone, so it lasts about three
        // seconds.
        Play.Do("wait 1.2");
        Assert.False(Play.Shown("HintLetter"));
    }

    [Fact]
    public void CountdownRunsFromTheFirstJumpAndTimesOut()
    {
        Play.Round("Space", 1);
        // Even this short pull, which gives no launch, starts the countdown. After 39.5 s there
        // are 20.5 s left, and the timer shows 20.
        Play.Do("drag -1 -1", "release", "wait 39.5");
        Assert.Equal("20", Play.Text("Timer"));
        Assert.True(Play.Shown("TimeBoxGreen"));
        Play.Do("wait 1");
        Assert.True(Play.Shown("TimeBoxYellow"));
        Play.Do("wait 9.1");
        // Now 49.6 s have passed, 10.4 s are left, and the timer shows 10 and plays a single tick
        // voice.
        Assert.Equal("10", Play.Text("Timer"));
        Assert.True(Play.Playing("Timer"));
        Assert.Equal(1, Play.Object("Timer").GetComponent<AudioSource>().voices);
        Play.Do("wait 1");
        Assert.True(Play.Shown("TimeBoxRed") && !Play.Shown("TimeBoxYellow"));
        Play.Do("wait 10");
        // At 60.6 s time has run out: the first platform drops to -200 and the lose panel opens.
        // Unlike a hangman loss, no answer is shown.
        Assert.Equal(-200, Play.Platforms[0].transform.position.y);
        Assert.True(Play.Shown("LosePanel"));
        Assert.Equal("", Play.Text("Answer"));
    }

    [Fact]
    public void CountdownWaitsForTheFirstJumpAndStopsInHangman()
    {
        Play.Round("Space", 1);
        Play.Do("wait 2");
        Assert.Equal("60", Play.Text("Timer"));
        Play.Do("drag -1 -1", "release", "wait 2.5");
        // After 2.5 s, 57.5 s are left, which shows as 57, so the two seconds before the pull did
        // not count.
        Assert.Equal("57", Play.Text("Timer"));
        foreach (var platform in Play.Platforms.Skip(1)) Play.StandOn(platform);
        Play.Do("wait 1.2");
        var left = Play.Text("Timer");
        Play.Do("wait 3");
        Assert.Equal(left, Play.Text("Timer"));
    }

    [Fact]
    public void FallingPutsTheCharacterBackWhereThePullBegan()
    {
        Play.Round("Space", 1);
        // This pull goes almost straight up, lands on no platform, and is below -1 after two
        // seconds.
        Play.Do("drag -0.3 -2.5", "release", "wait 2");
        Assert.True(Play.Player.transform.position.y < -1);
        Play.Do("wait 3");
        // Three seconds later the character is back at the first platform, where the pull began.
        Assert.Equal(0, Play.Player.transform.position.x, 1);
        Assert.Equal(0.75f, Play.Player.transform.position.y, 2);
    }
}
