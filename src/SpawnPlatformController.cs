/*
 * Lays out a run of five platforms at Start, places a hint letter above one of them, then reveals
 * platforms one step ahead as the player reaches them. Spawn areas are measured from three tagged
 * marker objects, relative to the first platform in listBoxPf. tempListBoxPf holds the path in
 * order. Update scans it each frame using PlateFormScript's player-standing flag to hide progress
 * behind the player and show the next platform.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnPlatformController : MonoBehaviour
{
    public GameObject GamePlayPanel;
    private GameObject ButtonLeftTop;
    private GameObject ButtonLeftBottom;
    private GameObject ButtonRightTop;
    private Vector2 startPos;
    private float width, height;
    private float distance;
    public List<GameObject> listBoxPf = new List<GameObject>();
    /// <summary>
    /// Starting platform at index 0, followed by the five spawned platforms in path order.
    /// </summary>
    public List<GameObject> tempListBoxPf = new List<GameObject>();
    public List<GameObject> tempItem = new List<GameObject>();
    private int currentPlatform;
    public GameObject Coin;
    public GameObject Daimond;

    public GameObject ItemLetter;
    private int letterIndex;

    // Start is called before the first frame update
    void Start()
    {
        listBoxPf[0].SetActive(true);
        listBoxPf[0].GetComponent<PlateFormScript>().SetPlayerStand(true);
        tempListBoxPf.Add(listBoxPf[0]);
        // Markers are found while active, then hidden; their positions are still read afterwards.
        ButtonLeftTop = GameObject.FindGameObjectWithTag("ButtonLeftTop");
        ButtonLeftBottom = GameObject.FindGameObjectWithTag("ButtonLeftBottom");
        ButtonRightTop = GameObject.FindGameObjectWithTag("ButtonRightTop");
        ButtonLeftTop.SetActive(false);
        ButtonLeftBottom.SetActive(false);
        ButtonRightTop.SetActive(false);
        // distance is the horizontal step from one platform to the next spawn area; width and
        // height bound that area.
        distance = ButtonLeftTop.transform.position.x - listBoxPf[0].transform.position.x;
        startPos = new Vector2(listBoxPf[0].transform.position.x + distance, ButtonLeftTop.transform.position.y);
        width = ButtonRightTop.transform.position.x - ButtonLeftTop.transform.position.x;
        height = ButtonLeftTop.transform.position.y - ButtonLeftBottom.transform.position.y;

        //random letter object
        letterIndex = Random.Range(0, 3);
        //Random pos of each platform
        for (int i = 0; i < 5; i++)
        {
            // Integer Range excludes the upper bound, so the last prefab is never picked here;
            // with four prefabs, rand is 0, 1 or 2.
            int rand = Random.Range(0, listBoxPf.Count - 1);
            GameObject plaftFormObj;
            if (i == 4)
            {
                // The fifth platform is always a copy of prefab 2, marked as the last box.
                plaftFormObj = Instantiate(listBoxPf[2]);
                plaftFormObj.GetComponent<PlateFormScript>().SetLastBox();
            }
            else
            {
                plaftFormObj = Instantiate(listBoxPf[rand]);
            }
            
            plaftFormObj.transform.position = new Vector3(Random.Range(startPos.x, startPos.x + width), Random.Range(startPos.y, startPos.y - height), 0);
            tempListBoxPf.Add(plaftFormObj);

            //assign text to platform
            if (i == letterIndex)
            {
                ItemLetter.transform.position = new Vector3(plaftFormObj.transform.position.x + 2.0f, plaftFormObj.transform.position.y + 3.0f, plaftFormObj.transform.position.z);
                char character = '-';
                // Redraws a random letter of the current word until it differs from Hangman's
                // special character.
                do
                {
                    character = DataManager.GetCurWord()[Random.Range(0, DataManager.GetCurWord().Length)];
                } while (HangmanController.Instance.specialChar == character);
                
                ItemLetter.GetComponent<Items>().SetHintChar(character);
            }

            //Update startPos
            startPos = new Vector2(plaftFormObj.transform.position.x + distance, startPos.y);
        }

        // Only the start platform and the first spawned one are shown at first.
        for (int i = 0; i < tempListBoxPf.Count; i++)
        {
            if(i > 1)
            {
                tempListBoxPf[i].SetActive(false);
            }else
            {
                tempListBoxPf[i].SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Stops at the first platform from index 1 that reports the player standing, clears the
        // flag on the one before and shows the one after. For example, standing on 2 clears 1 and
        // shows 3. The last index is skipped so i+1 stays in range.
        for (int i = 1; i < tempListBoxPf.Count-1; i++)
        {
            if (tempListBoxPf[i].GetComponent<PlateFormScript>().GetPlayerStand() == true)
            {
                tempListBoxPf[i-1].GetComponent<PlateFormScript>().SetPlayerStand(false);
                tempListBoxPf[i+1].SetActive(true);
                break;
            }
        }
    }
}
