/*
 * Shows and hides the game's modal panels (pause menu, intro, win and lose dialogs), each paired
 * with a shared modal background that hides a configured list of other objects while it is active.
 * The pause input action is passed on to the game's pause toggle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.UI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> _hideObjectsIfModalVisible;
    [SerializeField]
    private GameObject _introDialog;
    [SerializeField]
    private GameObject _loseDialog;
    [SerializeField]
    private GameObject _modalBackground;
    [SerializeField]
    private GameObject _pauseMenu;
    [SerializeField]
    private GameObject _winDialog;

    public void OnPauseAction()
    {
        Globals.Instance.Game.TogglePause();
    }

    public void SetModalBackgroundVisible(bool visible)
    {
        _modalBackground.SetActive(visible);
        // Each listed object takes the opposite state of the background, so turning the background
        // off reactivates them.
        _hideObjectsIfModalVisible.ForEach(o => o.SetActive(!visible));
    }

    public void SetPauseMenuVisible(bool visible)
    {
        SetModalBackgroundVisible(visible);
        _pauseMenu.SetActive(visible);
    }

    public void SetIntroDialogVisible(bool visible)
    {
        SetModalBackgroundVisible(visible);
        _introDialog.SetActive(visible);
    }

    /// <summary>
    /// Nothing in this class deactivates the lose or win dialog once shown.
    /// </summary>
    public void ShowLoseDialog()
    {
        SetModalBackgroundVisible(true);
        _loseDialog.SetActive(true);
    }

    public void ShowWinDialog()
    {
        SetModalBackgroundVisible(true);
        _winDialog.SetActive(true);
    }
}
