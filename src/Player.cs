/*
 * Shows the sword on the player's back once all sword fragments are collected.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private GameObject _swordOnBack;

    void Awake()
    {
        // GameObject.Find returns only active objects, so the sword must be active when Awake
        // runs.
        _swordOnBack = GameObject.Find("Player Sword");
    }

    void Update()
    {
        _swordOnBack.SetActive(HasSword());
    }

    private bool HasSword()
    {
        return Globals.Instance.HasPlayerFoundAllSwordFragments;
    }
}
