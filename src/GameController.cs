/*
 * Runs one round: the player jumps across platforms against a countdown, then guesses the hidden
 * word letter by letter in a hangman panel. It owns the timer, the remaining lives and the count
 * of hidden letters, and decides how each round ends, either showing the lose panel or scoring up
 * to three gears on a win and saving them through DataManager. HangmanController reports each
 * guess to CheckHangman, platforms switch modes and force game over, and Update polls
 * CheckGameOver every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Singleton set in Awake; any later instance that wakes replaces the earlier one.
    /// </summary>
    private static GameController instance;
    public static GameController Instance
    {
        get { return instance; }
    }
    public GAME_MODE mode = GAME_MODE.Jump;
    public Text timeText;
    public GameObject TimeBoxGreen;
    public GameObject TimeBoxYellow;
    public GameObject TimeBoxRed;
    private bool isGameStart;
    public bool isGameOver = false;
    /// <summary>
    /// Score out of three, reduced in CheckGear.
    /// </summary>
    private int gear = 3;
    private int hangmanLives = 5;
    public bool firstJump = false;
    private float defaultTimer = 60;
    /// <summary>
    /// Seconds left; public because platforms read it to end the game when it reaches zero.
    /// </summary>
    public float countTimeJump = 60;
    private bool activeGameEnd = false;
    private string word = string.Empty;
    /// <summary>
    /// Letters still hidden; reaching zero wins the hangman stage.
    /// </summary>
    private int wordLenght = 0;
    [Header("PANEL")]
    public GameObject panelWin;
    public GameObject panelLose;
    public GameObject panelHangman;
    public List<SpriteRenderer> bgSprite;
    public Text wordText;
    public Text wordTextLost;
    public List<Image> gearList = new List<Image>();
    private List<Sprite> listBgSprite = new List<Sprite>();
    public AudioSource GamePlaySound;
    public AudioSource pulling;


    void Awake()
    {
        instance = this;
        // Background sprites are indexed by topic position in Setup, so there must be at least as
        // many sprites as topics.
        var bgs = Resources.LoadAll<Sprite>("Background");
        foreach (var bg in bgs)
        {
            listBgSprite.Add(bg);
        }
        // Setup calls HangmanController.Instance, so that instance must already be set when this
        // Awake runs.
        Setup();
        countTimeJump = defaultTimer;
    }
    // Start is called before the first frame update
    void Start()
    {
        timeText.text = countTimeJump.ToString();
        TimeBoxRed.SetActive(false);
        TimeBoxYellow.SetActive(false);
        wordText.text = " - " + HangmanController.Instance.GetWord() + " - ";
        wordTextLost.text = "- Answer is : " + HangmanController.Instance.GetWord() + " - ";
    }

    // Update is called once per frame
    void Update()
    {
        CheckGameOver();
        // The countdown starts only after the first jump and pauses while the hangman panel is
        // active.
        if (!isGameOver && mode == GAME_MODE.Jump && firstJump)
        {
            Timer();
            timeText.text = ((int)countTimeJump).ToString();
            // The box colour follows the seconds left: above 20 green, 10 to 20 yellow, 10 or less
            // red; at 15.4 the display reads 15 with the yellow box.
            if(countTimeJump <= 20 && countTimeJump > 10)
            {
                TimeBoxGreen.SetActive(false);
                TimeBoxYellow.SetActive(true);
            }
            else if(countTimeJump <= 10)
            {
                TimeBoxYellow.SetActive(false);
                TimeBoxRed.SetActive(true);
            }
        }
    }

    void Setup()
    {
        DataManager.LoadWordData();
        bgSprite[0].sprite = listBgSprite[DataManager.GetCurTopic()];
        bgSprite[1].sprite = listBgSprite[DataManager.GetCurTopic()];
        word = DataManager.RandomWord();
        Debug.Log("word : " + word);
        HangmanController.Instance.Setup();
        // Hidden letters are the word length minus the boxes already revealed; a five-letter word
        // with two boxes showing the same letter gives 5 - 2 = 3.
        wordLenght = word.Length - HangmanController.Instance.countShowAlphabet;
        Debug.Log("countShowAlphabet : " + HangmanController.Instance.countShowAlphabet);
        Debug.Log("word.Length : " + word.Length);
        Debug.Log("wordLenght : " + wordLenght);
        panelWin.SetActive(false);
        panelLose.SetActive(false);
        panelHangman.SetActive(false);
        foreach (var gear in gearList)
        {
            gear.color = Color.clear;
        }
    }

    private void Timer()
    {
        // Stops counting once at or below zero; the next call marks the game over.
        if(countTimeJump > 0)
        {
            countTimeJump -= Time.deltaTime;
        }
        else
        {
            isGameOver = true;
        }
    }

    public void StartHangmanMode()
    {
        mode = GAME_MODE.Hangman;
        pulling.Stop();
        panelHangman.SetActive(true);
        GamePlaySound.Stop();
    }

    public void SetJumpMode()
    {
        mode = GAME_MODE.Jump;
        panelHangman.SetActive(false);
    }

    public void CheckGameOver()
    {
        if(!isGameOver && hangmanLives <= 0)
        {
            isGameOver = true;
            Reset();
        }
        //Pop up screen when game over
        if (!activeGameEnd)
        {
            // Reached only while activeGameEnd is false, and every branch sets it, so the end
            // handling runs once per game.
            if (isGameOver && hangmanLives <= 0)
            {
                activeGameEnd = true;
                isGameStart = false;
                GamePlaySound.Stop();
                panelHangman.GetComponent<AudioSource>().Stop();
                panelLose.SetActive(true);
                firstJump = false;
            }
            else if (isGameOver && countTimeJump <= 0)
            {
                // Time-out is tested before the win branch, so an expired timer with lives left
                // counts as a loss; the answer line is cleared in this case.
                activeGameEnd = true;
                isGameStart = false;
                GamePlaySound.Stop();
                panelHangman.GetComponent<AudioSource>().Stop();
                wordTextLost.text = string.Empty;
                panelLose.SetActive(true);
                firstJump = false;
            }
            else if (isGameOver && hangmanLives > 0)
            {
                // Any other ending with lives left is a win, scored by CheckGear.
                activeGameEnd = true;
                isGameStart = false;
                firstJump = false;
                CheckGear();
            }
        }
    }

    private void CheckGear()
    {
        // Each shortfall costs one gear: 8 seconds left and one life gives 3 - 1 - 1 = 1, lighting
        // only the first gear image.
        if(countTimeJump < 10)
        {
            gear--;
        }
        if(hangmanLives < 2)
        {
            gear--;
        }
        for(var i = 0; i < gear; i++)
        {
            gearList[i].color = Color.white;
        }
        panelHangman.GetComponent<AudioSource>().Stop();
        panelWin.SetActive(true);
        // SaveData keeps the best gear for each topic and stage.
        DataManager.SaveData(gear);
    }

    /// <summary>
    /// On a correct letter, HangmanController calls this once per matching box, so a letter that
    /// appears twice lowers wordLenght by two.
    /// </summary>
    public void CheckHangman(bool isCorrect)
    {
        if (isCorrect)
        {
            wordLenght--;
        }
        else
        {

            // Lives never drop below zero.
            if(hangmanLives > 0)
                hangmanLives--;

        }
        if (wordLenght <= 0)
        {
            isGameOver = true;
        }

        if(hangmanLives == 0)
        {
            isGameOver = true;
        }
    }

    /// <summary>
    /// Restores the timer, mode, flags and lives to their starting values; gear is left unchanged.
    /// </summary>
    public void Reset()
    {

        countTimeJump = defaultTimer;

        mode = GAME_MODE.Jump;

        isGameStart = false;

        isGameOver = false;

        firstJump = false;

        activeGameEnd = false;

        wordLenght = 0;
        hangmanLives = 5;

    }
}
