/*
 * Loads saved progress in Awake so it is ready before Start sets up the stage buttons.
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour
{
   void Awake()
    {
        DataManager.LoadSaveData();
    }

    void Start()
    {
        UIController.Instance.SetupStageButtons();
    }
}
