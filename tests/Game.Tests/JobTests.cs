using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job a player does, through the scene "Main".
/// </summary>
public class JobTests
{
    [Fact]
    public void StartShowsTheIntroWherePauseDoesNothing_OrPlaysAtOnceWithTheIntroOff()
    {
        var printed = Play.Start();
        Assert.Contains("[Intro Text] Pay the landlord's rent on time, or gather the sword and bonk him.", printed);
        // The labels are read in printed order, so this also pins the order of the menu buttons.
        Assert.Equal(new[] { "Frolic", "Quest", "Credits", "Exit" }, Regex.Matches(printed, @"\[Label\] (\w+)").Select(m => m.Groups[1].Value));
        Assert.DoesNotContain("[Coins]", printed);
        // During the intro, pause prints no Paused screen and the state stays INTRO.
        Assert.DoesNotContain("Paused", Play.Do("pause"));
        Assert.Equal(GlobalsGame.GameState.INTRO, Play.Globals.Game.GetGameState());

        printed = Play.Start(() => Inspector.Set(Play.Globals, "_disableIntro", true));
        Assert.Equal(GlobalsGame.GameState.PLAY, Play.Globals.Game.GetGameState());
        Assert.DoesNotContain("[Intro Text]", printed);
        Assert.Contains("[Coins] 0 / 5", printed);
    }

    [Fact]
    public void ChoosingADifficultySetsTheRentTheTimerAndTheMusic()
    {
        Play.Start();
        var printed = Play.Do("click Frolic");
        Assert.Contains("♪ Gameplay - Plenty of Time", printed);
        Assert.Contains("[Coins] 0 / 5", printed);
        Assert.Contains("[Sword Fragments] 0 / 3", printed);
        // The rent clock is already below a whole minute when the click is printed, and one second
        // later it shows a second less.
        Assert.Contains("[Rent Due] 0:59", printed);
        Assert.Contains("[Rent Due] 0:58", Play.Do("wait 1"));

        Play.Start();
        printed = Play.Do("click quest");
        Assert.Contains("[Coins] 0 / 10", printed);
        Assert.Contains("[Rent Due] 0:44", printed);
    }

    [Fact]
    public void CreditsOpensItsAddressAndExitEndsTheProgram()
    {
        Play.Start();
        Assert.Contains("Opening https://raltalin.com/landlorddragon/credits", Play.Do("click Credits"));
        // Handle answers false once Exit is clicked, from the menu and from the pause screen
        // alike.
        Assert.False(Commands.Handle("click Exit"));

        Play.Start();
        Play.Do("click Frolic", "pause");
        Assert.False(Commands.Handle("click Exit"));
    }

    [Fact]
    public void WalkingMovesAndTurnsThePlayerWhoJumpsAndLands()
    {
        Play.Start();
        Play.Do("click Frolic", "move 1 0", "wait 1");
        var walking = Play.Player.GetComponentInChildren<Animator>();
        // 61/6 is about 10.17. The check is to one decimal place.
        Assert.Equal(61 / 6f, Play.Player.position.x, 1);
        Assert.Equal(0f, Play.Player.position.y);
        Assert.Equal(90f, Play.Player.eulerAngles.y, 0);
        Assert.True(walking.GetBool("Is Walking"));

        Play.Do("move 0 0", "jump", "wait 0.3");
        // Mid-jump the player is between 1 and 1.6 high. One second later the player is back on
        // the ground.
        Assert.InRange(Play.Player.position.y, 1f, 1.6f);
        Play.Do("wait 1");
        Assert.Equal(0f, Play.Player.position.y);
        Assert.False(walking.GetBool("Is Walking"));
    }

    [Fact]
    public void CoinsAppearOneAFrameThenTwoASecond()
    {
        Play.Start();
        // One from each spawning routine as the scene loads, then one at the first frame's end.
        Assert.Equal(3, Play.Coins().Count);
        Play.Do("wait 10");
        var coins = Play.Coins();
        Play.Do("wait 1");
        Assert.Equal(coins.Count + 2, Play.Coins().Count);
        // More than 600 in ten seconds is far faster than two a second, so early coins come about
        // one a frame.
        Assert.True(coins.Count > 600);
        Assert.All(coins, coin =>
        {
            Assert.InRange(coin.transform.position.x, -100f, 100f);
            Assert.InRange(coin.transform.position.z, -100f, 100f);
            Assert.Equal(1f, coin.transform.position.y);
        });
        // Each coin gets its own spin offset, so the coins don't turn in step.
        Assert.True(coins.Select(c => c.GetComponent<Animator>().GetFloat("Starting Spin Offset")).Distinct().Count() > 600);
        // Switched off, the spawner stops; switched on again, it keeps its rate.
        var spawner = GameObject.Find("Coin Spawner").GetComponent<CoinSpawner>();
        spawner.enabled = false;
        coins = Play.Coins();
        Play.Do("wait 1");
        Assert.Equal(coins.Count, Play.Coins().Count);
        spawner.enabled = true;
        Play.Do("wait 1");
        coins = Play.Coins();
        Play.Do("wait 1");
        Assert.Equal(coins.Count + 2, Play.Coins().Count);
    }

    [Fact]
    public void WalkingOverACoinCollectsIt()
    {
        Play.Start();
        Play.Do("click Frolic");
        // With 4 coins, one more meets the Frolic target of 5, which turns the count green.
        Play.Globals.Inventory.Coins = 4;
        var coin = GameObject.Find("Coin(Clone)");
        // One unit from the player's start, so the trigger fires within the first frames.
        coin.transform.position = new Vector3(1f, 1f, 0f);

        var printed = Play.Do("wait 0.1");
        Assert.Contains("♪ Pick Up Coin", printed);
        Assert.False(coin);
        Assert.Equal(5, Play.Globals.Inventory.Coins);
        Assert.Contains("[Coins] 5 / 5 (green)", printed);
    }

    [Fact]
    public void PayingTheRentRaisesItAndShortensTheNextPeriod()
    {
        Play.Start();
        Play.Do("click Frolic");
        // Paying the rent of 5 leaves 7 − 5 = 2. The next rent is 10 and the clock restarts below
        // its first length.
        Play.Globals.Inventory.Coins = 7;
        Play.PutPlayer(0f, 17f);
        Assert.Contains("[Pay Rent Cue] Click to pay the rent.", Play.Do("wait 0.1"));
        Assert.True(GameObject.Find("Landlord Focus Ring"));

        var printed = Play.Do("fire");
        Assert.Contains("♪ Pay Rent", printed);
        Assert.Contains("Dragon: idleBreak", printed);
        Assert.Equal(2, Play.Globals.Inventory.Coins);
        Assert.Contains("[Coins] 2 / 10", printed);
        Assert.Contains("[Rent Due] 0:54", printed);
    }

    [Fact]
    public void TheTimerTurnsUrgentAndAtZeroTheLandlordToastsThePlayer()
    {
        Play.Start();
        Play.Globals._difficulties[0].startingNumberOfSecondsUntilRentIsDue = 4;
        var printed = Play.Do("click Frolic");
        // The anchored match proves no "(red)" yet at 3.98. 4 − 3.98 = 0.02 s passed before the
        // click printed.
        Assert.Matches(@"(?m)^\[Rent Due\] 3\.98$", printed);
        Assert.Contains("♪ Gameplay - Almost Out Of Time", printed);
        printed = Play.Do("wait 0.5");
        Assert.Matches(@"(?m)^\[Rent Due\] 3\.48 \(red\)$", printed);
        Assert.Contains("♪ Timer Beep", printed);
        // Switched off and on again, it still beeps once a second.
        var timer = GameObject.Find("Rent Due").GetComponent<TextCountdownTimer>();
        timer.enabled = false;
        timer.enabled = true;
        // Re-enabling must not start a second beep routine.
        Assert.Single(Regex.Matches(Play.Do("wait 1"), "♪ Timer Beep"));

        // From 3.48, waiting 1 and then 2.7 passes zero by 0.22 s.
        printed = Play.Do("wait 2.7");
        Assert.Contains("[Lose Text] The rent was overdue. The landlord toasted you.", printed);
        Assert.Contains("Dragon: breatheFire", printed);
        Assert.Equal(GlobalsGame.GameState.LOSE, Play.Globals.Game.GetGameState());
        Play.Do("wait 1");
        var fireLight = GameObject.Find("Fire Light").GetComponent<Light>();
        // The fire light flickers: it stays near 1 but is never exactly 1.
        Assert.InRange(fireLight.intensity, 0.9f, 1.1f);
        Assert.NotEqual(1f, fireLight.intensity);
        Assert.NotEqual(Color.white, fireLight.color);
        Assert.InRange(GameObject.Find("Flash Light").GetComponent<Light>().intensity, 0f, 1.99f);
        var fireball = GameObject.Find("Fireball").transform;
        Assert.True((fireball.position - Play.Player.position).magnitude < 15f);
        Assert.True(fireball.localScale.x > 1.5f);
        Assert.Equal(fireball.position, GameObject.Find("Fire Glow").transform.position);
        Assert.InRange(GameObject.Find("Smoke").transform.position.y, 1f, 2f);
        Assert.False(GameObject.Find("Nostril Smoke"));
        Assert.False(GameObject.Find("Landlord Focus Ring"));
        Play.Do("wait 3");
        Assert.False(GameObject.Find("Flash Light"));
        Assert.False(Commands.Handle("click Exit"));
    }

    [Fact]
    public void BuyingAFragmentFromTheBlacksmith()
    {
        Play.Start();
        Play.Do("click Frolic");
        // A fragment costs 15, so 20 − 15 = 5 remain.
        Play.Globals.Inventory.Coins = 20;
        Play.PutPlayer(20f, 2f);
        Assert.Contains("[Can Buy Sword Cue] Click to buy sword fragment for 15 coins.", Play.Do("wait 0.1"));
        Assert.True(GameObject.Find("Sword Spotlight"));

        var printed = Play.Do("fire");
        Assert.Contains("♪ Pick Up Intermediate Sword Fragment", printed);
        Assert.Equal(5, Play.Globals.Inventory.Coins);
        Assert.Contains("[Sword Fragments] 1 / 3", printed);
        Assert.False(GameObject.Find("Sword For Sale"));
        Assert.DoesNotContain("Sword Cue]", printed);
    }

    [Fact]
    public void WalkingOverAFragmentPicksItUpAndTheSecondRaisesTheMusic()
    {
        Play.Start();
        Play.Do("click Frolic");
        Play.Globals.Inventory.SwordFragments = 1;
        // A fragment lies within reach of (0, −29). With one already held, this is the second.
        Play.PutPlayer(0f, -29f);

        var printed = Play.Do("wait 0.5");
        Assert.Contains("♪ Pick Up Intermediate Sword Fragment", printed);
        Assert.Equal(2, Play.Globals.Inventory.SwordFragments);
        Assert.Contains("[Sword Fragments] 2 / 3", printed);
        Assert.Contains("♪ Gameplay - Increasing Urgency", printed);
    }

    [Fact]
    public void TheShieldStopsThePlayerUntilTheDoorTurnsItOff()
    {
        Play.Start();
        var centre = new Vector3(-40f, 0f, 0f);
        var stones = World.objects.Where(o => o.name == "Stone(Clone)").ToList();
        // Ten stones ring (−40, 0, 0) at a radius of about 9.
        Assert.Equal(10, stones.Count);
        Assert.All(stones, stone => Assert.InRange((stone.transform.position - centre).magnitude, 8.5f, 9.5f));

        Play.Do("click Frolic");
        // The player starts 12 north of the ring's centre, outside the shield, and walks south
        // into it.
        Play.PutPlayer(-40f, 12f);
        // Pushing for longer than the hide delay keeps the ward up.
        Play.Do("move 0 -1", "wait 2.5");
        Assert.InRange(Play.Player.position.z, 10.4f, 10.7f);
        Assert.Equal(9.5f, GameObject.Find("Ward").transform.position.z, 3);
        // The ward stays up at 1.9 s and is gone by 2.1 s after the pushing stops.
        Play.Do("move 0 0", "wait 1.9");
        Assert.True(GameObject.Find("Ward"));
        Play.Do("wait 0.2");
        Assert.False(GameObject.Find("Ward"));

        // Standing at (−28.5, 0) removes the shield. Walking west then reaches the fragment inside
        // the ring within 1.2 s.
        Play.PutPlayer(-28.5f, 0f);
        Play.Do("wait 0.1");
        Assert.False(GameObject.Find("Shield"));
        Assert.Contains("♪ Pick Up Intermediate Sword Fragment", Play.Do("move -1 0", "wait 1.2"));
    }

    [Fact]
    public void TheWholeSwordLetsThePlayerBonkTheLandlordOnce()
    {
        Play.Start();
        Play.Do("click Frolic");
        Play.Globals.Inventory.SwordFragments = 2;
        Play.PutPlayer(0f, -29f);
        var printed = Play.Do("wait 0.1");
        Assert.Contains("♪ Pick Up Final Sword Fragment", printed);
        Assert.Contains("♪ Gameplay - Sword Reassembled", printed);
        // LastScreen checks only the final screen, so coins must be hidden at the end, not just
        // absent at some point.
        Assert.Contains("[Sword Complete Label] Sword complete! Bonk the landlord.", Play.LastScreen(printed));
        Assert.DoesNotContain("[Coins]", Play.LastScreen(printed));
        Assert.True(GameObject.Find("Player Sword"));

        Play.PutPlayer(0f, 17f);
        Assert.Contains("[Bonk Landlord Cue] Click to bonk the landlord.", Play.Do("wait 0.1"));
        printed = Play.Do("fire");
        Assert.Contains("[Win Text] You bonked the landlord. You win!", printed);
        Assert.Contains("Dragon: death", printed);

        // After the end, another bonk or an overdue rent changes nothing.
        Play.Globals.Game.Lose();
        printed = Play.Do("fire", "wait 1");
        Assert.DoesNotContain("Dragon:", printed);
        Assert.DoesNotContain("[Lose Text]", printed);
        Assert.Equal(GlobalsGame.GameState.WIN, Play.Globals.Game.GetGameState());
        Assert.False(Commands.Handle("click Exit"));
    }

    [Fact]
    public void PauseStopsTimeUntilResumedAndRestartBeginsAgain()
    {
        Play.Start();
        Play.Do("click Frolic");
        Play.Globals._difficulties[0].initialCoinOffering = 0;
        Play.Do("move 0 1", "pause");
        var z = Play.Player.position.z;
        var coins = Play.Coins().Count;
        var printed = Play.Do("wait 2");
        Assert.Contains("[Pause Text] Paused", printed);
        Assert.Equal(z, Play.Player.position.z);
        Assert.Equal(coins, Play.Coins().Count);

        printed = Play.Do("pause");
        // After 2 s paused, the clock still shows 0:59, so paused time does not count.
        Assert.Contains("[Rent Due] 0:59", printed);
        Assert.True(Play.Player.position.z > z);
        Play.Do("pause", "click Resume");
        Assert.Equal(GlobalsGame.GameState.PLAY, Play.Globals.Game.GetGameState());

        var game = Play.Globals;
        printed = Play.Do("pause", "click Restart");
        Assert.NotSame(game, Play.Globals);
        Assert.Equal(GlobalsGame.GameState.INTRO, Play.Globals.Game.GetGameState());
        Assert.Contains("[Intro Text]", Play.LastScreen(printed));
        // Restart must put the time scale back to 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheSpeedometerLogsTheSpeedAlongZ()
    {
        Play.Start();
        Play.Do("click Frolic");
        // A frequency of 0 makes it log on every frame, so 0.1 s of walking yields several lines.
        Inspector.Set(Play.Player.GetComponent<Speedometer>(), "checkFrequencyInSeconds", 0);
        // Only the lines that parse as numbers are the logged speeds.
        var logged = Play.Do("move 0 1", "wait 0.1").Split('\n')
            .Where(line => float.TryParse(line, NumberStyles.Float, CultureInfo.CurrentCulture, out _))
            .Select(float.Parse);
        // As its code computes it, walking toward +z logs a negative speed.
        Assert.Contains(logged, speed => speed < 0f);
    }
}
