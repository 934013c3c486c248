using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public void Exit()
    {
        Application.Quit();
    }

    public void Restart()
    {
        // Resumes before reloading so the PAUSE-to-PLAY event runs and restores the time scale.
        Resume();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Resume()
    {
        Globals.Instance.Game.PlayGame();
    }
}
