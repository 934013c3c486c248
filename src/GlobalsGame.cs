/*
 * Game state machine. Public methods only request a target state; ChangeGameState looks up the
 * UnityEvent for the (current, requested) pair. If one exists, it invokes the event and adopts the
 * new state. The allowed moves are BEGIN to INTRO or PLAY, INTRO to PLAY, PLAY to PAUSE and back,
 * and PLAY to WIN or LOSE. Any other request is silently ignored.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class GlobalsGame
{
    public enum GameState
    {
        BEGIN,
        INTRO,
        PLAY,
        PAUSE,
        WIN,
        LOSE
    }

    [Header("State Change Events")]
    [SerializeField] private UnityEvent _beginToIntro;
    [SerializeField] private UnityEvent _beginToGame;
    [SerializeField] private UnityEvent _introToGame;
    [SerializeField] private UnityEvent _gameToPause;
    [SerializeField] private UnityEvent _pauseToGame;
    [SerializeField] private UnityEvent _gameToEnd;
    [SerializeField] private UnityEvent _gameToWin;
    [SerializeField] private UnityEvent _gameToLose;

    /// <summary>
    /// Starts as BEGIN, the enum's default value.
    /// </summary>
    private GameState _gameState;

    private void ChangeGameState(GameState newState)
    {
        if (_gameState == GameState.PLAY)
        {
            // _gameToEnd fires for either outcome, before the specific win or lose event.
            if (newState == GameState.WIN || newState == GameState.LOSE)
            {
                _gameToEnd.Invoke();
            }
        }

        var stateTransitionEvent = GetStateTransitionEvent(_gameState, newState);
        // A null event means the move isn't allowed: nothing fires and the state stays the same.
        // Examples are Win during PAUSE, or PlayGame while already in PLAY.
        if (stateTransitionEvent != null)
        {
            stateTransitionEvent.Invoke();
            // The state is assigned after Invoke, so listeners still read the old state through
            // GetGameState while the event runs.
            _gameState = newState;
        }
    }

    private UnityEvent GetStateTransitionEvent(GameState oldState, GameState newState)
    {
        if (oldState == GameState.BEGIN && newState == GameState.INTRO)
        {
            return _beginToIntro;
        }

        if (oldState == GameState.BEGIN && newState == GameState.PLAY)
        {
            return _beginToGame;
        }

        if (oldState == GameState.INTRO && newState == GameState.PLAY)
        {
            return _introToGame;
        }

        if (oldState == GameState.PLAY && newState == GameState.PAUSE)
        {
            return _gameToPause;
        }

        if (oldState == GameState.PAUSE && newState == GameState.PLAY)
        {
            return _pauseToGame;
        }

        if (oldState == GameState.PLAY && newState == GameState.WIN)
        {
            return _gameToWin;
        }

        if (oldState == GameState.PLAY && newState == GameState.LOSE)
        {
            return _gameToLose;
        }

        return null;
    }

    public GameState GetGameState()
    {
        return this._gameState;
    }

    public void Intro()
    {
        ChangeGameState(GameState.INTRO);
    }

    public void Lose()
    {
        // WIN and LOSE have no way out, so whichever outcome arrives first sticks and later Win or
        // Lose calls do nothing.
        ChangeGameState(GameState.LOSE);
    }

    public void PlayGame()
    {
        ChangeGameState(GameState.PLAY);
    }

    public void TogglePause()
    {
        // Any state other than PAUSE asks for PAUSE, which only PLAY accepts.
        if (_gameState == GameState.PAUSE)
        {
            ChangeGameState(GameState.PLAY);
        }
        else
        {
            ChangeGameState(GameState.PAUSE);
        }
    }

    public void Win()
    {
        ChangeGameState(GameState.WIN);
    }
}
