/*
 * Tracks whether the player is standing on this platform and drives the switch between jumping and
 * the hangman panel. Landing on the last platform plays a landing animation and, if the player is
 * still there 1.1 seconds later, starts hangman mode; leaving any platform returns to jump mode.
 * When the timer reaches zero with the player on it, the platform drops away and the game ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlateFormScript : MonoBehaviour
{
    private bool playerStand;
    private bool isLastBox;
    private void Update()
    {
        
        //If jump time is not counting, then spring down!
        if (playerStand && GameController.Instance.countTimeJump <= 0)
        {
            // Drops the platform by 200 units on every frame in which the condition holds.
            transform.position = new Vector3(transform.position.x, transform.position.y - 200f, transform.position.z);
            GameController.Instance.isGameOver = true;
        }
        
    }

    public bool GetPlayerStand()
    {
        return playerStand;
    }
    public bool GetIsLastBox()
    {
        return isLastBox;
    }
    public void SetLastBox()
    {
        isLastBox = true;
    }
    public void SetPlayerStand(bool stand)
    {
        playerStand = stand;
    }

    /// <summary>
    /// Runs as a coroutine from each stay callback; because OnTriggerExit2D clears playerStand, a
    /// player who leaves within 1.1 seconds does not start hangman mode.
    /// </summary>
    IEnumerator OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            playerStand = true;
            //Check landing animation when player stand on the plat form
            if (isLastBox)
            {
                other.GetComponent<Animator>().SetTrigger("landing");
                yield return new WaitForSeconds(1.1f);
                if (playerStand)
                {
                    GameController.Instance.StartHangmanMode();
                }
            }

        }
    }

	private void OnTriggerEnter2D(Collider2D other)
	{
	
	}

	private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            if (playerStand)
            {
                SetPlayerStand(false);
                GameController.Instance.SetJumpMode();
            }
        }
    }
}
