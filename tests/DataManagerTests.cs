/*
 * Checks DataManager by itself: the word lists of a topic and stage, the random draw that avoids
 * the last won word, and saved gears that keep the best count per stage and topic. Tests run one
 * at a time, because they share the static DataManager and its saved file.
 */
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataManagerTests
{
    public DataManagerTests()
    {
        // xUnit builds a new instance for each test, so this deletes the file before every test,
        // and LoadSaveData then starts with no topics.
        File.Delete("PlayerPrefs.json");
    }

    [Fact]
    public void RandomWordDrawsFromTheStageListAndAvoidsTheLastWonWord()
    {
        DataManager.LoadWordData();
        DataManager.SetCurTopic(2);
        DataManager.SetCurStage(1);
        Assert.Equal("TECHNOLOGY", DataManager.GetCurTopicTitle());
        Assert.Contains("laptop", DataManager.GetWordListOfStage());
        Assert.Contains(DataManager.RandomWord(), DataManager.GetWordListOfStage());

        DataManager.LoadSaveData();
        DataManager.SaveData(3);
        var won = DataManager.GetCurWord();
        // If the draw could return the won word, fifty draws would almost surely hit it at least
        // once.
        for (int i = 0; i < 50; i++)
        {
            Assert.NotEqual(won, DataManager.RandomWord());
        }
    }

    [Fact]
    public void SaveDataKeepsTheBestGearsOfEachStageAndTopic()
    {
        DataManager.LoadSaveData();
        Assert.Empty(DataManager.GetPlayerData().topicData);
        DataManager.SetCurTopic(0);
        DataManager.SetCurStage(0);
        // A lower later score is not kept. Topic 0 stage 0 keeps 2 over 1, and stage 1 goes from 1
        // to 3, which gives the sorted triples below.
        DataManager.SaveData(2);
        DataManager.SaveData(1);
        DataManager.SetCurStage(1);
        DataManager.SaveData(1);
        DataManager.SaveData(3);
        DataManager.SetCurTopic(1);
        DataManager.SetCurStage(0);
        DataManager.SaveData(2);

        DataManager.LoadSaveData();
        var saved = DataManager.GetPlayerData().topicData.SelectMany(t => t.gearData.Select(g => (t.topic_id, g.stage_id, g.gear)));
        Assert.Equal(new[] { (0, 0, 2), (0, 1, 3), (1, 0, 2) }, saved.OrderBy(s => s));
    }
}
