/*
 * Builds the Main scene's objects in code when Program.Start registers Build for that name and
 * loads it. Build runs in a fixed order: it creates the game objects and components, then links
 * them through Inspector.Set and plain field writes, and last it fills the Globals.Game event
 * fields and binds the input actions. The event and input steps come last because their lambdas
 * capture locals made earlier. Child, Label, Button, Trigger and Event are small helpers that keep
 * each object's setup to one line.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// Builds the scene "Main" in code, in place of the engine's scene file: every object the scripts
/// expect, their fields, and the wiring of the game's events and input.
/// </summary>
public static class MainScene
{
    public static void Build()
    {
        var globalsObject = new GameObject("Globals");
        // _difficulties gets two entries in order; the intro buttons below pass 0 and 1, the
        // positions of these two entries.
        var globals = globalsObject.AddComponent<Globals>();
        globals._difficulties.Add(new GlobalsSettings
        {
            startingRent = 5,
            rentHikeAfterPayment = 5,
            startingNumberOfSecondsUntilRentIsDue = 60,
            rentDueDecrementAfterPayment = 5,
            numberOfSwordFragmentsForBonking = 3,
            numberOfCoinsRequiredToBuySword = 15
        });
        // Unlike the first entry, this one has a higher rent and hike (10 against 5), fewer
        // starting seconds (45 against 60) and a dearer sword (25 against 15). The decrement of 5
        // and the 3 fragments are the same in both.
        globals._difficulties.Add(new GlobalsSettings
        {
            startingRent = 10,
            rentHikeAfterPayment = 10,
            startingNumberOfSecondsUntilRentIsDue = 45,
            rentDueDecrementAfterPayment = 5,
            numberOfSwordFragmentsForBonking = 3,
            numberOfCoinsRequiredToBuySword = 25
        });
        // The pauser sits on the Globals object, and its Pause and Resume are wired into
        // _gameToPause and _pauseToGame at the end of Build.
        var pauser = globalsObject.AddComponent<GlobalsPauser>();

        var soundEffects = new GameObject("Sound Effects").AddComponent<SoundEffectManager>();
        var soundEffectIds = new[] { "Pay Rent", "Pick Up Coin", "Pick Up Final Sword Fragment", "Pick Up Intermediate Sword Fragment", "Timer Beep" };
        // Each clip is an empty AudioClip named after its id, so the id both selects the effect
        // and labels the clip.
        Inspector.Set(soundEffects, "_soundEffects", soundEffectIds
            .Select(id => new SoundEffect { soundEffectID = id, clip = new AudioClip { name = id }, volume = 1f })
            .ToArray());

        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        new GameObject("Terrain").AddComponent<Terrain>();

        // The tag matters: Commands.PrintScreen finds the player by the tag "Player" to print its
        // position.
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<CharacterController>().radius = 0.5f;
        var movement = player.AddComponent<Movement>();
        Inspector.Set(movement, "movementSpeed", 10f);
        Inspector.Set(movement, "rotationSmoothTime", 0.1f);
        Inspector.Set(movement, "jumpEnabled", true);
        // Movement starts off. It is switched on by _beginToGame or _introToGame and switched off
        // again by _gameToEnd, so the player can't move before play starts or after it ends.
        movement.enabled = false;
        player.AddComponent<CoinCollection>();
        player.AddComponent<SwordCollection>();
        var tenant = player.AddComponent<Tenant>();
        player.AddComponent<PlayerInteractionWithShield>();
        player.AddComponent<Player>();
        player.AddComponent<Speedometer>();
        Child(player, "Player Model").AddComponent<Animator>();
        Child(player, "Player Sword");

        var landlordObject = new GameObject("Landlord") { tag = "Landlord" };
        landlordObject.transform.position = new Vector3(0f, 0f, 20f);
        Trigger(landlordObject, 3f);
        var landlord = landlordObject.AddComponent<Landlord>();
        // The focus ring starts inactive; Tenant receives it below, and SFB_TurnOffIfOn watches
        // Dragon Fire to switch it.
        var focusRing = Child(landlordObject, "Landlord Focus Ring", false);
        var dragonObject = Child(landlordObject, "Dragon");
        var dragon = dragonObject.AddComponent<Dragon>();
        dragonObject.AddComponent<Animator>();
        var toggleOpposite = dragonObject.AddComponent<SFB_ToggleOpposite>();
        var turnOffIfOn = dragonObject.AddComponent<SFB_TurnOffIfOn>();
        var nostrilSmoke = Child(dragonObject, "Nostril Smoke");
        // Dragon Fire and its light, fireball, glow and smoke children start inactive; only
        // _gameToLose activates it.
        var dragonFire = Child(dragonObject, "Dragon Fire", false);
        // Both SFB components watch Dragon Fire: one switches the nostril smoke and the other
        // switches the focus ring.
        toggleOpposite.objectToWatch = dragonFire;
        toggleOpposite.objectToSwitch = nostrilSmoke;
        turnOffIfOn.objectToWatch = dragonFire;
        turnOffIfOn.objectToSwitch = focusRing;
        var fireLight = Child(dragonFire, "Fire Light");
        fireLight.AddComponent<Light>().intensity = 1f;
        fireLight.AddComponent<SFB_LightFlicker>();
        fireLight.AddComponent<SFB_LightColorChange>().colors = new[] { Color.red, new Color(1f, 0.5f, 0f), new Color(1f, 0.92f, 0.016f) };
        var flashLight = Child(dragonFire, "Flash Light");
        flashLight.AddComponent<Light>().intensity = 2f;
        flashLight.AddComponent<SFB_LightAutoOff>();
        var fireball = Child(dragonFire, "Fireball");
        // The fireball is aimed at the player object made above, so the player must exist before
        // this line.
        fireball.AddComponent<SFB_ShotFollowTarget>().target = player;
        fireball.AddComponent<SFB_ParticleTrailRotation>().rotationSpeed = new Vector3(0f, 0f, 360f);
        fireball.AddComponent<SFB_ParticleGrowOverTime>().growth = new Vector3(0.5f, 0.5f, 0.5f);
        Child(dragonFire, "Fire Glow").AddComponent<SFB_StayWithTarget>().target = fireball;
        var smoke = Child(dragonFire, "Smoke").AddComponent<SFB_MoveOverTime>();
        smoke.travelDirection = new Vector3(0f, 2f, 0f);
        smoke.delay = 0.5f;

        var musicObject = new GameObject("Music");
        var musicManager = musicObject.AddComponent<MusicManager>();
        var musicIds = new[] { "Gameplay - Plenty of Time", "Gameplay - Almost Out Of Time", "Gameplay - Increasing Urgency", "Gameplay - Sword Reassembled" };
        musicManager.musics = musicIds.Select(id => new Music { musicID = id, clip = new AudioClip { name = id }, loop = true }).ToArray();
        var gameplayConductor = musicObject.AddComponent<GameplayConductor>();
        gameplayConductor._musicManager = musicManager;
        // The conductor gets its music manager and an urgency threshold of 10. It stays disabled
        // until the same game-start events that enable movement.
        gameplayConductor._thresholdForUrgentMusic = 10f;
        gameplayConductor.enabled = false;

        var blacksmith = new GameObject("Blacksmith");
        blacksmith.transform.position = new Vector3(20f, 0f, 0f);
        var swordForSale = Child(blacksmith, "Sword For Sale");
        var buySword = swordForSale.AddComponent<BuySwordFromBlacksmith>();
        Trigger(swordForSale, 3f);
        // The spotlight starts inactive and is the only object BuySwordFromBlacksmith is given to
        // show when the player is nearby.
        Inspector.Set(buySword, "objectsVisibleWhenPlayerNearby", new List<GameObject> { Child(swordForSale, "Sword Spotlight", false) });

        var stoneCircleObject = new GameObject("Stone Circle");
        stoneCircleObject.transform.position = new Vector3(-40f, 0f, 0f);
        var stoneCircle = stoneCircleObject.AddComponent<StoneCircle>();
        Inspector.Set(stoneCircle, "insetFromCirclePerimeter", 0.5f);
        Inspector.Set(stoneCircle, "insetFudge", 1f);
        Inspector.Set(stoneCircle, "numberOfStones", 10);
        Inspector.Set(stoneCircle, "spreadFudge", 10f);
        // The circle's trigger has radius 10, the same as the shield's solid collider below; both
        // are centred on the circle, because Child sets a local position of zero.
        Trigger(stoneCircleObject, 10f);
        var shield = Child(stoneCircleObject, "Shield");
        shield.tag = "Shield";
        // This capsule is left as a solid collider, not a trigger, because it is added directly
        // rather than through Trigger.
        shield.AddComponent<CapsuleCollider>().radius = 10f;
        var ward = shield.AddComponent<StoneCircleWard>();
        Inspector.Set(ward, "player", player.transform);
        Inspector.Set(ward, "ward", Child(shield, "Ward"));
        Inspector.Set(ward, "wardHideDelay", 2f);
        Inspector.Set(ward, "wardOffsetBehindShield", 0.5f);
        var door = Child(stoneCircleObject, "Door");
        // The door is set in world coordinates after Child has placed it at the circle's centre.
        // With the circle at x = -40, x = -30 puts the door 10 units out, on the edge of the
        // radius-10 colliders.
        door.transform.position = new Vector3(-30f, 0f, 0f);
        door.AddComponent<StoneCircleDoor>();
        Trigger(door, 1.5f);
        var circleFragment = Child(stoneCircleObject, "Sword Fragment");
        circleFragment.tag = "SwordFragment";
        Trigger(circleFragment, 1f);

        // This second fragment is a root object in the open, while the other fragment sits inside
        // the stone circle.
        var openFragment = new GameObject("Sword Fragment") { tag = "SwordFragment" };
        openFragment.transform.position = new Vector3(0f, 0f, -30f);
        Trigger(openFragment, 1f);

        var coinSpawner = new GameObject("Coin Spawner").AddComponent<CoinSpawner>();

        var prefabs = new GameObject("Prefabs");
        // The Prefabs parent is inactive, so the coin and stone templates under it never take part
        // in play and are skipped by Commands.PrintTexts, which stops at any object whose
        // activeSelf is false.
        prefabs.SetActive(false);
        var coin = Child(prefabs, "Coin");
        coin.tag = "Coin";
        Trigger(coin, 1f);
        coin.AddComponent<Animator>();
        coin.AddComponent<CoinStartSpinOnRandomFrame>();
        // The spawner gets the inactive template; the stone circle gets its stone template on the
        // next line.
        coinSpawner.coin = coin;
        Inspector.Set(stoneCircle, "stones", new List<GameObject> { Child(prefabs, "Stone") });

        var canvas = new GameObject("Canvas");
        var ui = canvas.AddComponent<UI>();
        var hud = Child(canvas, "HUD");
        var persistentUI = hud.AddComponent<PersistentUI>();
        var coinLabel = Label(hud, "Coin Label", "Coins / rent");
        var coins = Label(hud, "Coins").gameObject.AddComponent<TextCoins>();
        var swordFragments = Label(hud, "Sword Fragments").gameObject.AddComponent<TextXOutOfY>();
        var swordCompleteLabel = Label(hud, "Sword Complete Label", "Sword complete! Bonk the landlord.");
        var rentDue = Label(hud, "Rent Due").gameObject.AddComponent<TextCountdownTimer>();
        var blacksmithCues = Child(hud, "Blacksmith Cues").AddComponent<BlacksmithInteractionCues>();
        // Both blacksmith cues start inactive with empty text and are parented under the cue
        // component's own object, not the HUD.
        Inspector.Set(blacksmithCues, "_canBuySwordCue", Label(blacksmithCues.gameObject, "Can Buy Sword Cue", "", false).gameObject);
        Inspector.Set(blacksmithCues, "_cantBuySwordCue", Label(blacksmithCues.gameObject, "Cant Buy Sword Cue", "", false).gameObject);
        // The three tenant cues start inactive; their text is fixed here.
        Inspector.Set(tenant, "payRentCue", Label(hud, "Pay Rent Cue", "Click to pay the rent.", false).gameObject);
        Inspector.Set(tenant, "cantPayRentCue", Label(hud, "Cant Pay Rent Cue", "You can't afford the rent.", false).gameObject);
        Inspector.Set(tenant, "bonkLandlordCue", Label(hud, "Bonk Landlord Cue", "Click to bonk the landlord.", false).gameObject);
        Inspector.Set(tenant, "landlord", landlord);
        Inspector.Set(tenant, "landlordFocusRing", focusRing);
        Inspector.Set(persistentUI, "_coinText", coins);
        Inspector.Set(persistentUI, "_coinLabel", coinLabel.gameObject);
        Inspector.Set(persistentUI, "_swordFragmentText", swordFragments);
        Inspector.Set(persistentUI, "_swordCompleteLabel", swordCompleteLabel.gameObject);
        Inspector.Set(buySword, "blacksmithInteractionCues", blacksmithCues);
        Inspector.Set(landlord, "dragon", dragon);
        Inspector.Set(landlord, "gameplayConductor", gameplayConductor);
        Inspector.Set(landlord, "rentDueCountdownTimer", rentDue);
        // The landlord's rent notice is the same TextCoins object the HUD shows as its coin text.
        Inspector.Set(landlord, "rentNotice", coins);

        var modalBackground = Child(canvas, "Modal Background", false);
        var introDialog = Child(canvas, "Intro Dialog", false);
        var introMenu = introDialog.AddComponent<IntroMenu>();
        Label(introDialog, "Intro Text", "Pay the landlord's rent on time, or gather the sword and bonk him.");
        // Buttons are found by name: Commands' click command takes the first match, ignoring case,
        // among the buttons World.Active returns. Restart and Exit each appear in more than one
        // dialog.
        Button(introDialog, "Frolic", () => introMenu.ClickStart(0));
        Button(introDialog, "Quest", () => introMenu.ClickStart(1));
        Button(introDialog, "Credits", introMenu.ClickCredits);
        Button(introDialog, "Exit", introMenu.ClickExit);
        var pauseMenuObject = Child(canvas, "Pause Menu", false);
        var pauseMenu = pauseMenuObject.AddComponent<PauseMenu>();
        Label(pauseMenuObject, "Pause Text", "Paused");
        Button(pauseMenuObject, "Resume", pauseMenu.Resume);
        Button(pauseMenuObject, "Restart", pauseMenu.Restart);
        Button(pauseMenuObject, "Exit", pauseMenu.Exit);
        var winDialog = Child(canvas, "Win Dialog", false);
        Label(winDialog, "Win Text", "You bonked the landlord. You win!");
        var loseDialog = Child(canvas, "Lose Dialog", false);
        Label(loseDialog, "Lose Text", "The rent was overdue. The landlord toasted you.");
        // The win and lose dialogs reuse the pause menu's Restart and Exit handlers rather than
        // having their own.
        foreach (var endDialog in new[] { winDialog, loseDialog })
        {
            Button(endDialog, "Restart", pauseMenu.Restart);
            Button(endDialog, "Exit", pauseMenu.Exit);
        }
        // Only the HUD is listed, so it is the one object hidden while a modal dialog shows.
        Inspector.Set(ui, "_hideObjectsIfModalVisible", new List<GameObject> { hud });
        Inspector.Set(ui, "_introDialog", introDialog);
        Inspector.Set(ui, "_loseDialog", loseDialog);
        Inspector.Set(ui, "_modalBackground", modalBackground);
        Inspector.Set(ui, "_pauseMenu", pauseMenuObject);
        Inspector.Set(ui, "_winDialog", winDialog);

        // The lease starts first, then music, then movement. Both _beginToGame and _introToGame
        // use this array, and the intro version runs the intro-hiding call before it.
        var beginToGame = new UnityAction[] { landlord.StartLease, () => gameplayConductor.enabled = true, () => movement.enabled = true };
        Inspector.Set(globals.Game, "_beginToIntro", Event(() => ui.SetIntroDialogVisible(true)));
        Inspector.Set(globals.Game, "_beginToGame", Event(beginToGame));
        // Prepend puts the hide call first, and ToArray turns the sequence back into the params
        // array Event expects.
        Inspector.Set(globals.Game, "_introToGame", Event(beginToGame.Prepend(() => ui.SetIntroDialogVisible(false)).ToArray()));
        // Pausing runs pauser.Pause before the menu is shown, and resuming runs pauser.Resume
        // before the menu is hidden.
        Inspector.Set(globals.Game, "_gameToPause", Event(pauser.Pause, () => ui.SetPauseMenuVisible(true)));
        Inspector.Set(globals.Game, "_pauseToGame", Event(pauser.Resume, () => ui.SetPauseMenuVisible(false)));
        Inspector.Set(globals.Game, "_gameToEnd", Event(() => movement.enabled = false));
        Inspector.Set(globals.Game, "_gameToWin", Event(ui.ShowWinDialog, dragon.Die));
        // Losing also activates Dragon Fire, which its SFB watchers respond to by switching the
        // nostril smoke and the focus ring.
        Inspector.Set(globals.Game, "_gameToLose", Event(ui.ShowLoseDialog, dragon.ToastPlayer, () => dragonFire.SetActive(true)));

        // Each InputAction constructor adds the action to InputAction.all, where Commands.Perform
        // finds it by name. These names match the capitalised commands move, jump, fire and pause.
        new InputAction("Move").performed += movement.OnMove;
        new InputAction("Jump").performed += context => movement.OnJump();
        var fire = new InputAction("Fire");
        // Fire has two handlers, and they run in the order they were added: Tenant first, then the
        // blacksmith purchase.
        fire.performed += tenant.OnFire;
        fire.performed += context => buySword.OnFire();
        new InputAction("Pause").performed += context => ui.OnPauseAction();
    }

    /// <summary>
    /// Makes a clickable child with a "Label" grandchild, which holds a Text and a
    /// TextSameAsParentName.
    /// </summary>
    private static void Button(GameObject parent, string name, UnityAction onClick)
    {
        var button = Child(parent, name);
        button.AddComponent<Button>().onClick.AddListener(onClick);
        var label = Child(button, "Label");
        label.AddComponent<Text>();
        label.AddComponent<TextSameAsParentName>();
    }

    /// <summary>
    /// Places the new object at local zero under its parent. Passing false leaves it inactive, so
    /// its whole subtree is hidden from the start.
    /// </summary>
    private static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(0f, 0f, 0f);
        child.SetActive(active);
        return child;
    }

    /// <summary>
    /// Adds the listeners in argument order, which is the order they are invoked.
    /// </summary>
    private static UnityEvent Event(params UnityAction[] calls)
    {
        var unityEvent = new UnityEvent();
        foreach (var call in calls)
        {
            unityEvent.AddListener(call);
        }
        return unityEvent;
    }

    /// <summary>
    /// By default the label is active with empty text.
    /// </summary>
    private static TextMeshProUGUI Label(GameObject parent, string name, string text = "", bool active = true)
    {
        var label = Child(parent, name, active).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Adds a trigger capsule, so contact is detected without the object blocking movement.
    /// </summary>
    private static void Trigger(GameObject gameObject, float radius)
    {
        var trigger = gameObject.AddComponent<CapsuleCollider>();
        trigger.radius = radius;
        trigger.isTrigger = true;
    }
}
