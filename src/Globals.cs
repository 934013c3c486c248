/*
 * Scene-wide hub reached through the static Instance. It holds the game state machine, the
 * inventory and the list of per-difficulty settings. Instance is set in Awake and cleared in
 * OnDestroy, so other components can use it from Start onward. Its own Start either enters the
 * intro or goes straight into play.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Globals : MonoBehaviour
{
    [Header("Configuration")]
    [SerializeField] private bool _disableIntro;

    public static Globals Instance { get; private set; }

    public bool HasPlayerFoundAllSwordFragments => Inventory.SwordFragments >= Settings.numberOfSwordFragmentsForBonking;
    public bool PlayerCanInteractWithObjects => Game.GetGameState() == GlobalsGame.GameState.PLAY;

    public GlobalsGame Game = new GlobalsGame();

    public GlobalsInventory Inventory = new GlobalsInventory();

    [Header("Difficulty settings. 0=Frolic, 1=Quest")]
    public List<GlobalsSettings> _difficulties = new List<GlobalsSettings>();
    private int difficultyIndex = 0;

    /// <summary>
    /// The index stays 0 until SetDifficulty changes it, so the list needs at least one entry
    /// before anything reads Settings.
    /// </summary>
    public GlobalsSettings Settings { get { return _difficulties[difficultyIndex]; } }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (_disableIntro)
        {
            Game.PlayGame();
        }
        else
        {
            Game.Intro();
        }
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public void SetDifficulty(int difficulty)
    {
        if (difficulty < 0 || difficulty >= _difficulties.Count)
        {
            throw new ArgumentOutOfRangeException();
        }

        difficultyIndex = difficulty;
    }
}
