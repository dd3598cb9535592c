/*
 * Hint pickup: when the player touches it, it shows its hint letter, plays a sound and moves far
 * off-screen, then hides the letter once the timer text has fallen by three seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Items : MonoBehaviour
{
    public GameObject alphabet;
    public Text time;
    public int checkTime;
    private int lessTime;
    private char hintChar;
    public bool ItemEnter;
    public AudioSource hintSount;

    // Start is called before the first frame update
    void Start()
    {
    }
    private void Update()
    {
        if (ItemEnter == true)
         {
            if (int.Parse(time.text) <= lessTime)
            {
                alphabet.SetActive(false);
            }
         }
    }

    public void SetHintChar(char _ch)
    {
        hintChar = _ch;
    }

    void OnTriggerEnter2D (Collider2D other)
        {
        if (other.tag == "Player")
         {
            ItemEnter = true;

            alphabet.GetComponent<Text>().text = hintChar.ToString().ToUpper();

            alphabet.SetActive(true);
            hintSount.Play();
            checkTime = int.Parse(time.text);
            // Picked up at 45, the letter stays visible until the timer text reads 42.
            lessTime = checkTime - 3;
            // The object is moved away rather than destroyed, so Update keeps running and can hide
            // the letter.
            transform.position = new Vector2(-10, -9000);
         } 
        }
}
