/*
 * Loads the word database from a Resources text asset and the player's progress from PlayerPrefs,
 * and holds the current topic, stage and word as static state shared across scenes. The
 * serializable classes mirror both JSON shapes: topics hold stages, stages hold word lists, and
 * saved progress maps each topic and stage to its best gear score. LoadWordData must run before
 * any word or topic lookup, and LoadSaveData before SaveData, because both read the static fields
 * they fill.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using System.Linq;

#region DataClass
[System.Serializable]
public class PlayerData
{
    public List<TopicData> topicData = new List<TopicData>();
}
[System.Serializable]
public class TopicData
{
    public int topic_id;
    public List<GearData> gearData = new List<GearData>();
}
[System.Serializable]
public class GearData
{
    public int stage_id;
    public int gear;
}


[System.Serializable]
public class DataConfig
{
    public List<WordsData> Items = new List<WordsData>();
}

[System.Serializable]
public class WordsData
{
    public int id;
    public string topic_name;
    public List<WordList> words = new List<WordList>();
}

[System.Serializable]
public class WordList
{
    public int id;
    public int lenght;
    public List<string> words = new List<string>();
}
#endregion
/// <summary>
/// JsonUtility cannot parse a bare top-level array, so these helpers wrap it: FromJson expects an
/// object with an Items array, and FromInnerJson expects one with a words array.
/// </summary>
public static class JsonHelper
{
    public static T[] FromJson<T>(string json)
    {
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
        return wrapper.Items;
    }

    public static string ToJson<T>(T[] array)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.Items = array;
        return JsonUtility.ToJson(wrapper);
    }

    public static T[] FromInnerJson<T>(string json)
    {
        InnerWrapper<T> wrapper = JsonUtility.FromJson<InnerWrapper<T>>(json);
        return wrapper.words;
    }

    [System.Serializable]
    private class Wrapper<T>
    {
        public T[] Items;
    }

    [System.Serializable]
    private class InnerWrapper<T>
    {
        public T[] words;
    }
}


public class DataManager : MonoBehaviour
{
    public static DataConfig wordsData;
    static int current_topic;
    static int current_stage;
    static string curWord;
    static string oldWord;
    static PlayerData playerData;

    public static void LoadWordData()
    {
        // Reads Resources/DB/words; Resources.Load returns null when the asset is missing, so the
        // .text access would then throw.
        string text = Resources.Load<TextAsset>("DB/words").text;
        wordsData = new DataConfig();

        // Deserializes into a second object of the same type, then copies every instance field,
        // public or not, onto wordsData through reflection, so wordsData ends up holding the
        // parsed Items list.
        var data = JsonUtility.FromJson(text, wordsData.GetType());
        wordsData.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).ToList().ForEach(f => f.SetValue(wordsData, f.GetValue(data)));
    }


    public static List<string> GetWordListOfStage()
    {
        // Indexes by list position, not by the id fields, so current_topic and current_stage must
        // be valid indices.
        return wordsData.Items[current_topic].words[current_stage].words;
    }

    public static string RandomWord()
    {
        var words = GetWordListOfStage();
        var index = Random.Range(0, words.Count);
        // Avoids repeating the word from the last saved round by stepping to a neighbour: with
        // three words and index 2 matching oldWord, index becomes 1; with index 0 it becomes 1. A
        // single-word list is returned as is.
        if (words.Count > 1 && oldWord == words[index])
        {
            if (index >= words.Count - 1)
            {
                index--;
            }
            else index ++;
        }
        // Also records the pick in curWord, which SaveData later copies into oldWord.
        return curWord = words[index];
    }

    public static void LoadSaveData()
    {
        // Without the saved key, progress starts as an empty PlayerData.
        if (PlayerPrefs.HasKey("topicData"))
        {
            playerData = JsonUtility.FromJson<PlayerData>(PlayerPrefs.GetString("topicData"));
        }
        else
        {
            playerData = new PlayerData();
        }
    }
    public static void SaveData(int gear)
    {
        // Remembers the finished word so the next RandomWord call steers away from it.
        oldWord = curWord;
        if (PlayerPrefs.HasKey("topicData"))
        {
            bool isContinue = false;
            // Looks for the entry with the current topic and stage; when found, the gear is only
            // raised, so a stored 2 with a new 1 stays 2.
            for (var i = 0; i < playerData.topicData.Count; i++)
            {
                if (playerData.topicData[i].topic_id == current_topic)
                {
                    for (var j = 0; j < playerData.topicData[i].gearData.Count; j++)
                    {
                        if (playerData.topicData[i].gearData[j].stage_id == current_stage)
                        {
                            if (playerData.topicData[i].gearData[j].gear < gear)
                            {
                                playerData.topicData[i].gearData[j].gear = gear;
                            }
                            isContinue = true;
                            break;
                        }
                    }
                }
            }
            // When no matching stage entry was found, appends a new TopicData holding just this
            // stage, even if an entry for the topic already exists.
            if (!isContinue)
            {
                TopicData topicData = new TopicData();
                topicData.topic_id = current_topic;
                GearData gearData = new GearData();
                gearData.stage_id = current_stage;
                gearData.gear = gear;
                topicData.gearData.Add(gearData);
                playerData.topicData.Add(topicData);
            }

            // Writes the whole progress object back as JSON under the same key.
            PlayerPrefs.SetString("topicData", JsonUtility.ToJson(playerData));
        }
        else
        {
            // With no saved key, playerData is the empty object created by LoadSaveData, so this
            // appends the first entry.
            TopicData topicData = new TopicData();
            topicData.topic_id = current_topic;
            GearData gearData = new GearData();
            gearData.stage_id = current_stage;
            gearData.gear = gear;
            topicData.gearData.Add(gearData);
            playerData.topicData.Add(topicData);
            PlayerPrefs.SetString("topicData", JsonUtility.ToJson(playerData));
        }
    }

    public static PlayerData GetPlayerData()
    {
        return playerData;
    }

    public static string GetCurWord()
    {
        return curWord;
    }

    public static int GetCurTopic()
    {
        return current_topic;
    }    
    
    public static string GetCurTopicTitle()
    {
        // Indexes Items by position, the same way GetWordListOfStage does.
        return wordsData.Items[current_topic].topic_name.ToUpper();
    }

    public static void SetCurTopic(int value)
    {
        current_topic = value;
    }

    public static int GetCurStage()
    {
        return current_stage;
    }

    public static void SetCurStage(int value)
    {
        current_stage = value;
    }
}
