/*
 * Scene-wide UI hub reached through a static instance set in Awake. Panels are shown and hidden
 * while currentPanel and oldPanel keep one step of history for closing. Pause toggles
 * Time.timeScale between 1 and 0. Scene changes go through LoadingScene. Choosing a topic resets
 * the stage buttons, then unlocks them and shows gears from the saved PlayerData before showing
 * that topic's picture and name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so scripts reading Instance from their Start find it; a second UIController
    /// overwrites the first.
    /// </summary>
    private static UIController instance;
    public List<Sprite> imgList = new List<Sprite>();
    public List<StageButtonScript> stageButton = new List<StageButtonScript>();
    public GameObject SettingPanel, HomePanel;
    public GameObject SettingButton;
    public GameObject TopicsButton;
    public Button TopicBodyButton;
    public GameObject TopicsPanel;
    public GameObject TopicPanel;
    public Image TopicImage;
    public Text topicName;
    public GameObject TopicPicSpace, TopicPicBody, TopicPicTechnology;
    
    public GameObject GamePlayPanel;
    public GameObject PauseButton;
    public GameObject PausePanel, ResumeButton, BackToHomeButton, BackToStageButton;
    public GameObject HangmanPanel;
    public GameObject WinPanel;
    public GameObject LosePanel;

    private GameObject currentPanel, oldPanel;
    
    public static UIController Instance
    {
        get
        {
            return instance;
        }
    }
    
    void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Both start at HomePanel, so closing before any open returns to home.
        currentPanel = HomePanel;
        oldPanel = HomePanel;

        if (PausePanel != null)
        {
            PausePanel.SetActive(false);
        }

        if (TopicPanel != null)
        {
            TopicPanel.SetActive(false);
        }
    }

   

    /// <summary>
    /// Resets to the locked state: only the first stage is clickable and every gear is hidden.
    /// </summary>
    public void SetupStageButtons()
    {
        for (int i = 0; i < stageButton.Count; i++)
        {
            stageButton[i].Setup(i);
            if (i > 0)
            {
                stageButton[i].GetComponent<Button>().interactable = false;
                
            }else
            {
                stageButton[i].GetComponent<Button>().interactable = true;
            }
            stageButton[i].ClearGear();
        }
    }

    /// <summary>
    /// Keeps the current panel visible. Only one previous panel is remembered: after Home to A to
    /// B, closing twice leaves currentPanel at A.
    /// </summary>
    public void OpenNextPanel(GameObject nextPanel)
    {
        nextPanel.gameObject.SetActive(true);
        oldPanel = currentPanel;
        currentPanel = nextPanel;
    }

    public void OpenNextPanelAndHideCurrentPanel(GameObject nextPanel)
    {
        nextPanel.gameObject.SetActive(true);
        currentPanel.gameObject.SetActive(false);
        oldPanel = currentPanel;
        currentPanel = nextPanel;
    }

    /// <summary>
    /// Hides the panel passed in, which may differ from currentPanel, and does not re-show
    /// oldPanel.
    /// </summary>
    public void ClosePanel(GameObject Panel)
    {
        Panel.gameObject.SetActive(false);
        currentPanel = oldPanel;
    }

    //<GameOVer>

    public void Pause()
    {
        // Uses exact comparisons, so any timeScale other than 0 or 1 leaves the pause state
        // unchanged.
        if(Time.timeScale == 1)
        {
            PausePanel.SetActive(true);
            Time.timeScale = 0;
        }else if(Time.timeScale == 0)
        {
            PausePanel.SetActive(false);
            Time.timeScale = 1;
        }
        
    }

    public void BackToHome()
    {
        // timeScale stays in effect after a scene load, so it is restored before leaving a paused
        // game.
        if(Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        LoadingScene.LoadScene("Main");
    }

    public void Restart()
    {
        LoadingScene.LoadScene("GamePlay");
       
    }

    public void NextStage()
    {
        // Stage 0 moves on to stage 1 and reloads GamePlay; stage 1 or later returns to Main.
        if(DataManager.GetCurStage() < 1)
        {
            DataManager.SetCurStage(1);
            LoadingScene.LoadScene("GamePlay");
        }else
        {
            LoadingScene.LoadScene("Main");
        }
    }
    //<HomeScene>

    public void SelectTopic(int numTopic)
    {
        SetupStageButtons();
        DataManager.SetCurTopic(numTopic);
        PlayerData playerDataObj = DataManager.GetPlayerData();
        // For each saved gear entry of this topic, its stage button is unlocked and shows its gear
        // count; stage 0 also unlocks stage 1. Example: stage_id 0, gear 2 makes buttons 0 and 1
        // clickable and shows two gears on button 0.
        for (int i = 0; i < playerDataObj.topicData.Count; i++)
        {
            if (playerDataObj.topicData[i].topic_id == numTopic)
            {
                for (int j = 0; j < playerDataObj.topicData[i].gearData.Count; j++)
                {
                    int stage_id = playerDataObj.topicData[i].gearData[j].stage_id;
                    int gear = playerDataObj.topicData[i].gearData[j].gear;
                    stageButton[stage_id].GetComponent<Button>().interactable = true;
                    if(stage_id < 1)
                    {
                        stageButton[stage_id + 1].GetComponent<Button>().interactable = true;
                    }
                    stageButton[stage_id].GetComponent<StageButtonScript>().ShowGear(gear);
                }
            }
        }

        // Topic values other than 0, 1 or 2 leave the previous picture and name in place.
        if(numTopic == 0)
        {
            TopicPicTechnology.SetActive(false);
            TopicPicBody.SetActive(false);
            TopicPicSpace.SetActive(true);
            topicName.text = "SPACE";
            
        }else if(numTopic == 1)
        {
            TopicPicTechnology.SetActive(false);
            TopicPicBody.SetActive(true);
            TopicPicSpace.SetActive(false);
            topicName.text = "BODY";
        }else if(numTopic == 2)
        {
            TopicPicTechnology.SetActive(true);
            TopicPicBody.SetActive(false);
            TopicPicSpace.SetActive(false);
            topicName.text = "TECHNOLOGY";
        }
    }

    public void SelectStage(int numStage)
    {
        DataManager.SetCurStage(numStage);
        LoadingScene.LoadScene("GamePlay");
    }


    public void StopSound(GameObject sound)
    {
        sound.GetComponent<AudioSource>().Stop();
    }

    public void PlaySound(GameObject sound)
    {
        // Looping is forced on before every play.
        sound.GetComponent<AudioSource>().loop = true;
        sound.GetComponent<AudioSource>().Play();
    }
}
