/// <summary>
/// Lists the two play modes; the player's drag controls only run in Jump.
/// </summary>
public enum GAME_MODE
{
    Jump = 0,
    Hangman = 1,
}
