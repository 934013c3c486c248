/*
 * Tests the game-state machine by recording the events it fires, then plays scripted rounds
 * through Play to check that paying needs enough coins and that the gameplay music changes in
 * order. Each play test begins with Play.Start, so it gets a freshly loaded game and reads only
 * what its own commands print.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

/// <summary>
/// The rules the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void OnlyAllowedTransitionsFireTheirEventsAndChangeTheState()
    {
        // Both games below share this list, which is why it is cleared before the second sequence.
        var fired = new List<string>();
        GlobalsGame Game()
        {
            var game = new GlobalsGame();
            foreach (var name in new[] { "_beginToIntro", "_beginToGame", "_introToGame", "_gameToPause", "_pauseToGame", "_gameToEnd", "_gameToWin", "_gameToLose" })
            {
                var unityEvent = new UnityEvent();
                // Each listener records its own field name, so the list shows exactly which
                // transitions fired and in what order.
                unityEvent.AddListener(() => fired.Add(name));
                Inspector.Set(game, name, unityEvent);
            }
            return game;
        }

        // Calls that are invalid for the current state must fire nothing: pausing before Intro or
        // during the intro, and Lose or TogglePause after Win.
        var intro = Game();
        intro.TogglePause();
        intro.Intro();
        intro.TogglePause();
        intro.PlayGame();
        intro.TogglePause();
        intro.TogglePause();
        // Win from play fires _gameToEnd before _gameToWin.
        intro.Win();
        intro.Lose();
        intro.TogglePause();
        Assert.Equal(new[] { "_beginToIntro", "_introToGame", "_gameToPause", "_pauseToGame", "_gameToEnd", "_gameToWin" }, fired);
        Assert.Equal(GlobalsGame.GameState.WIN, intro.GetGameState());

        fired.Clear();
        // PlayGame straight from the start uses _beginToGame, and Win after Lose is ignored.
        var straight = Game();
        straight.PlayGame();
        straight.Lose();
        straight.Win();
        Assert.Equal(new[] { "_beginToGame", "_gameToEnd", "_gameToLose" }, fired);
        Assert.Equal(GlobalsGame.GameState.LOSE, straight.GetGameState());
    }

    [Fact]
    public void FireWithTooFewCoinsTakesNothingAtTheLandlordOrTheStall()
    {
        Play.Start();
        Play.Do("click Frolic");
        Play.Globals.Inventory.Coins = 4;
        Play.PutPlayer(0f, 17f);
        // The short wait runs a frame, which prints the cue before fire is tried.
        Assert.Contains("[Cant Pay Rent Cue] You can't afford the rent.", Play.Do("wait 0.1"));
        var printed = Play.Do("fire");
        Assert.DoesNotContain("♪ Pay Rent", printed);
        Assert.Equal(4, Play.Globals.Inventory.Coins);

        Play.PutPlayer(20f, 2f);
        Assert.Contains("[Cant Buy Sword Cue] You need 15 coins to buy the sword.", Play.Do("wait 0.1"));
        printed = Play.Do("fire");
        Assert.DoesNotContain("♪ Pick Up", printed);
        Assert.Equal(4, Play.Globals.Inventory.Coins);
        // The implicit bool conversion of a Unity object is true only while it exists, so this
        // shows the sword was not taken.
        Assert.True(GameObject.Find("Sword For Sale"));
    }

    [Fact]
    public void MusicFollowsTheSwordThenTheTimerThenTheFragments()
    {
        Play.Start();
        // The starting rent timer is set to 12 seconds before Frolic is clicked.
        Play.Globals._difficulties[0].startingNumberOfSecondsUntilRentIsDue = 12;
        var printed = Play.Do("click Frolic");
        Play.Globals.Inventory.SwordFragments = 2;
        printed += Play.Do("wait 0.1", "wait 2");
        Play.Globals.Inventory.SwordFragments = 3;
        printed += Play.Do("wait 0.1");
        // The regex captures each track name in print order, so exactly these four changes must
        // appear, with none repeated.
        Assert.Equal(
            new[] { "Plenty of Time", "Increasing Urgency", "Almost Out Of Time", "Sword Reassembled" },
            Regex.Matches(printed, "♪ Gameplay - (.+)").Select(m => m.Groups[1].Value));
    }
}
