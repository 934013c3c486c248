/*
 * Button handlers for the intro menu: open the credits page, quit, or start play at a chosen
 * difficulty.
 */
using UnityEngine;

public class IntroMenu : MonoBehaviour
{
    public string _creditsUrl = "https://raltalin.com/landlorddragon/credits";

    public void ClickCredits()
    {
        Application.OpenURL(_creditsUrl);
    }

    public void ClickExit()
    {
        Application.Quit();
    }

    public void ClickStart(int difficulty)
    {
        // SetDifficulty throws on a bad index before PlayGame runs, so the game state stays
        // unchanged.
        Globals.Instance.SetDifficulty(difficulty);
        Globals.Instance.Game.PlayGame();
    }
}
