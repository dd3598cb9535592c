/*
 * Builds the hangman panel for the current word: one box per letter, a keyboard of lowercase
 * letters, and a category caption from DataManager. One randomly chosen letter is revealed in
 * every box that holds it, and its key is left off the keyboard. Each key press is checked against
 * all boxes, revealing matches and playing a sound, or removing a life icon on a miss, and the
 * result is forwarded to GameController.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HangmanController : MonoBehaviour
{
    private static HangmanController instance;
    public static HangmanController Instance
    {
        get { return instance; }
    }
    private string word = string.Empty;
    public char specialChar;
    /// <summary>
    /// Counts the boxes revealed at setup; GameController subtracts it from the word length to get
    /// the number of hidden letters.
    /// </summary>
    public int countShowAlphabet;
    const string category = "CATEGORY: ";

    public BoxCharScript boxPf;
    public CustomKeyboardScript btnPf;

    List<BoxCharScript> boxList = new List<BoxCharScript>();
    List<CustomKeyboardScript> btnList = new List<CustomKeyboardScript>();
    public List<Sprite> btnSprites = new List<Sprite>();

    public AudioSource wrongSound;
    public AudioSource trueSound;

    [Header("PANEL")]
    public Transform panelBtn;
    public Transform panelWord;
    public Text hangmanText;

    public List<GameObject> Lifes = new List<GameObject>();


    /// <summary>
    /// Next letter to assign; it advances from 'a' through 'z' as SpawnKeyboard runs.
    /// </summary>
    char nextKeyChar = 'a';
    void Awake()
    {
        instance = this;
    }

    public void Setup()
    {
        
        word = DataManager.GetCurWord();
        hangmanText.text = category + DataManager.GetCurTopicTitle();
        SpawnBoxWord();
        SpawnKeyboard();
    }

    void SpawnBoxWord()
    {
        // Picks the position whose letter is revealed from the start.
        var randomIndex = Random.Range(0, word.Length - 1);
        panelWord.GetComponent<StretchyGridLayoutGroup>().constraintCount = word.Length;
        for (int i = 0; i < word.Length; i++)
        {
            BoxCharScript box = Instantiate(boxPf);
            char c = word[i];
            box.SetChar(c);
            box.transform.SetParent(panelWord);
            // Every box holding the chosen letter is shown and counted, so repeated letters are
            // all revealed.
            if (word[randomIndex] == c)
            {
                specialChar = c;
                countShowAlphabet++;
                box.ShowChar();
            }
            boxList.Add(box);
        }
    }

    void SpawnKeyboard()
    {
        panelBtn.GetComponent<StretchyGridLayoutGroup>().constraintCount = 25;
        for (int i = 0; i < 26; i++)
        {
            CustomKeyboardScript btn = Instantiate(btnPf);
            char c = nextKeyChar++;
            // The pre-revealed letter gets no key. Sprite index i matches letter 'a' + i, and keys
            // are compared with box chars exactly in CharacterClicked, so only lowercase word
            // letters can match.
            if(c != specialChar)
            {
                btn.SetBtn(c, btnSprites[i]);
                btn.transform.SetParent(panelBtn);
                btnList.Add(btn);
            }
        }
    }

    public void CharacterClicked(CustomKeyboardScript btn)
    {
        // Disabling the button first means each letter can be guessed only once.
        btn.GetComponent<Button>().interactable = false;
        bool isCorrect = false;
        foreach (var box in boxList)
        {
            if (box.GetChar() == btn.GetChar())
            {
                isCorrect = true;
                GameController.Instance.CheckHangman(true);
                box.ShowChar();
            }
        }
        if (!isCorrect)
        {
            wrongSound.Play();
            // Hides and removes the last life icon, so the list shrinks by one per miss.
            Lifes[Lifes.Count - 1].SetActive(false);
            Lifes.Remove(Lifes[Lifes.Count - 1]);
            GameController.Instance.CheckHangman(false);
        }
        else
        {
            trueSound.Play();
        }
    }

    public string GetWord()
    {
        return word;
    }
}
