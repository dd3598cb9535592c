/*
 * One on-screen key: SetBtn gives it a letter and a sprite, and a click passes the key itself to
 * HangmanController to be checked against the word.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomKeyboardScript : MonoBehaviour
{
    char _char;

    public void SetBtn(char _ch, Sprite _sprite)
    {
        _char = _ch;
        GetComponent<Image>().sprite = _sprite;
    }

    public char GetChar()
    {
        return _char;
    }

    public void CharacterClicked()
    {
        HangmanController.Instance.CharacterClicked(this);
    }
}
