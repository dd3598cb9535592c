/*
 * Holds one letter of the hidden word in a box whose child Text stays hidden until ShowChar is
 * called. SetChar stores the raw char, displays it uppercase and hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxCharScript : MonoBehaviour
{
    private char _char;
    Text text;

    void Awake()
    {
        text = GetComponent<Image>().GetComponentInChildren<Text>();
        text.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
     
    }

    public void SetChar(char _ch)
    {
        _char = _ch;
        text.text = _char.ToString().ToUpper();
        text.gameObject.SetActive(false);
    }

    public char GetChar()
    {
        return _char;
    }

    public void ShowChar()
    {
        text.gameObject.SetActive(true);
    }
}
