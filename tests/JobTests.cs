/*
 * Checks level 2's rules by driving it through the Host one frame at a time, then reading what the
 * game scripts leave behind: positions, animations, log lines, HUD labels and static flags. The
 * constructor runs before every test. It empties the Host, sets the game's static fields back to
 * their starting values and loads level 2 through Application.LoadLevel, so each test starts from
 * a freshly built scene. Tests act through Level.Click and Level.Run, and report contacts with
 * Host.Collide and Host.Trigger, because Frame detects none by itself. The statics are shared by
 * all tests, which is why the assembly turns off parallel runs.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of JOBS.md, then the rules its job rests on, on level 2 as the example wires it.
public class JobTests
{
    readonly Level l;
    readonly seguir guard;
    /// <summary>
    /// Tells the scripts that Snake is inside the gun's trigger. It is passed as Run's physics
    /// argument, so the message goes out before every frame of the run.
    /// </summary>
    readonly Action inGunRange;

    public JobTests()
    {
        Host.Reset();
        // Neither Host.Reset nor a level load touches these game statics, so they are set again
        // here before every test.
        menu.arma = menu.item = 1;
        menu.box = false;
        menu.ration = menu.balaspistola = menu.balasmetralleta = menu.targeta = 0;
        contadorvidas.toques = 20;
        Alarma.halarma = Alarma.contando = CODEC.codecbutton = CameraRelativeControl.stop = false;
        Host.buildLevel = Level.Build;
        Application.LoadLevel(2);
        // The run takes two frames. The first frame has no scripts, and it ends by clearing the
        // scene and building level 2. The second frame runs Start and Update on the new scripts.
        Level.Run(2 * Host.step);
        l = Level.current;
        guard = l.guard.GetComponent<seguir>();
        inGunRange = () => Host.Trigger("OnTriggerStay", l.gun, l.snake);
    }

    /// <summary>
    /// Every log line begins with a time stamp, so matching on the end counts a message whenever it
    /// was logged.
    /// </summary>
    static int Logged(string text) => Host.lines.Count(line => line.EndsWith(text));
    static GameObject Find(string name) => GameObject.Find(name);

    [Fact]
    public void TitlePadsLoadTheirLevelOrQuit()
    {
        // Build(0) adds the title objects beside level 2's, because only a frame with a pending
        // load clears the scene. (50, 50) hits no pad, so the level stays 2. Exit quits, and VR
        // loads 9, which builds nothing. Once the title is built again, New game loads 2. The test
        // expects one disparo sound for each of the three pad presses.
        Level.Build(0);
        Level.Click(50, 50);
        Assert.Equal(2, Application.loadedLevel);
        Level.Click(110, 410);
        Assert.Equal(1, Logged("quit"));
        Level.Click(310, 310);
        Assert.Equal(9, Application.loadedLevel);
        Level.Build(0);
        Level.Click(110, 310);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(3, Logged("sound disparo"));
    }

    [Fact]
    public void AimTurnsSnakeOnlyWhileItsStickIsHeld()
    {
        // Two aim triggers face opposite ways, +x and -x, and each has its own pad. Shoot's pad
        // covers x 0 to 150 and y 400 to 460; punch's pad covers x 200 to 350 at the same height.
        var shoot = Level.Make("shoot aim", "Untagged", 0, 0);
        shoot.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
        var d = shoot.AddComponent<mirasoldadodisparo>();
        d.ShootJoystick = Level.Pad("shoot", 0, 400);
        d.Snake = l.snake;
        var punch = Level.Make("punch aim", "Untagged", 0, 0);
        punch.transform.rotation = Quaternion.LookRotation(new Vector3(-1, 0, 0));
        var p = punch.AddComponent<mirasoldadopunetazo>();
        p.PunchJoystick = Level.Pad("punch", 200, 400);
        p.Snake = l.snake;

        // No frame runs here, because Trigger calls OnTriggerStay at once. With no press, Snake's
        // rotation must still be identity.
        Host.Trigger("OnTriggerStay", shoot, l.snake);
        Assert.Equal(Quaternion.identity, l.snake.transform.rotation);
        // Press is never released, so the pointer stays held from here on. At (10, 410) only the
        // shoot pad is under it, so the punch trigger must leave Snake facing as shoot does.
        Host.Press(10, 410);
        Host.Trigger("OnTriggerStay", shoot, l.snake);
        Host.Trigger("OnTriggerStay", punch, l.snake);
        Assert.Equal(shoot.transform.rotation, l.snake.transform.rotation);
        Host.Press(210, 410);
        Host.Trigger("OnTriggerStay", punch, l.snake);
        Assert.Equal(punch.transform.rotation, l.snake.transform.rotation);
    }

    [Fact]
    public void GuardPatrolsTheWaypointsInTurn()
    {
        // The guard starts at the origin and way1 is at (0, 6), so half a second of walking should
        // carry it past z 1.
        Level.Run(0.5f);
        Assert.True(l.guard.animation.IsPlaying("walk"));
        Assert.True(l.guard.transform.position.z > 1);
        Host.Collide(l.guard, l.ways[0]);
        Assert.True(l.guard.animation.IsPlaying("idle"));
        // At a waypoint the guard is expected to wait. It is still in place 1.9 s later, and by
        // 2.9 s it is walking again and has passed x + 1 on the way to way2 at (6, 6).
        Vector3 at = l.guard.transform.position;
        Level.Run(1.9f);
        Assert.Equal(at, l.guard.transform.position);
        Level.Run(1);
        Assert.True(l.guard.animation.IsPlaying("walk"));
        Assert.True(l.guard.transform.position.x > at.x + 1);

        // After touching way4 and waiting just over 2 s, way is expected to read 1.
        Host.Collide(l.guard, l.ways[3]);
        Level.Run(2.1f);
        Assert.Equal(1, guard.way);
    }

    [Fact]
    public void SightRaisesTheAlarmAndLeavingClearsItTenSecondsLater()
    {
        // Entering the sight raises the alarm at once. After leaving it, the clear-down takes ten
        // seconds: the alarm is still on at 9.9 s and off by 10.1 s.
        Host.Trigger("OnTriggerEnter", l.vision, l.snake);
        Assert.True(Alarma.halarma);
        Host.Trigger("OnTriggerExit", l.vision, l.snake);
        Level.Run(9.9f);
        Assert.True(Alarma.halarma);
        Level.Run(0.2f);
        Assert.False(Alarma.halarma);
    }

    [Fact]
    public void BoxChosenFromItemsHidesSnakeFromGuards()
    {
        // (160, 10) opens ITEMS and (160, 90) picks BOX. The short run lets Snake's control script
        // play boxidle before the sight is tested. Picking the entry at y 250 instead is expected
        // to end the hiding, so the same sight now raises the alarm.
        Level.Click(160, 10);
        Level.Click(160, 90);
        Level.Run(0.1f);
        Host.Trigger("OnTriggerStay", l.vision, l.snake);
        Assert.False(Alarma.halarma);
        Level.Click(160, 10);
        Level.Click(160, 250);
        Level.Run(0.1f);
        Host.Trigger("OnTriggerStay", l.vision, l.snake);
        Assert.True(Alarma.halarma);
    }

    [Fact]
    public void GuardRunsAtThePlayerWhileTheAlarmIsOn()
    {
        // With the alarm on, the guard should run from the origin toward Snake at (-6, 20), so
        // after 1 s its x is below -0.3.
        Alarma.halarma = true;
        Level.Run(1);
        Assert.True(l.guard.animation.IsPlaying("run"));
        Assert.True(l.guard.transform.position.x < -0.3f);
    }

    [Fact]
    public void GunFiresTwoSecondsAfterThePlayerIsInRangeOnceACycle()
    {
        // Timeline with Snake in range every frame: nothing at 1.9 s. By 2.1 s there is a bullet
        // at speed 20, and the guard is stopped and playing shoot. The stop is over by 2.6 s.
        // There is no second shot by 4.9 s, and there is one by 6.9 s.
        Alarma.halarma = true;
        Level.Run(1.9f, null, inGunRange);
        Assert.Null(Find("bullet(Clone)"));
        Level.Run(0.2f, null, inGunRange);
        Assert.Equal(20, Find("bullet(Clone)").GetComponent<Rigidbody>().velocity.magnitude, 3);
        Assert.Equal(1, Logged("sound disparo"));
        Assert.True(l.guard.animation.IsPlaying("shoot"));
        Assert.True(guard.stop);
        Level.Run(0.5f, null, inGunRange);
        Assert.False(guard.stop);
        Level.Run(2.3f, null, inGunRange);
        Assert.Equal(1, Logged("sound disparo"));
        Level.Run(2, null, inGunRange);
        Assert.Equal(2, Logged("sound disparo"));
    }

    [Fact]
    public void GunHoldsFireAtNoHealthAndWhileTheCodecIsOpen()
    {
        // Fire is held for 2.5 s at zero health, then for 2.5 s with the codec open. Closing the
        // codec gives a bullet within 2.1 s, which shows the holds kept the gun quiet, not the
        // timing.
        Alarma.halarma = true;
        contadorvidas.toques = 0;
        Level.Run(2.5f, null, inGunRange);
        contadorvidas.toques = 20;
        CODEC.codecbutton = true;
        Level.Run(2.5f, null, inGunRange);
        Assert.Null(Find("bullet(Clone)"));
        CODEC.codecbutton = false;
        Level.Run(2.1f, null, inGunRange);
        Assert.NotNull(Find("bullet(Clone)"));
    }

    [Fact]
    public void GuardTouchingThePlayerPunchesThenBacksOff()
    {
        // A touch is expected to swing a punch, sending a clone of the punch template at speed 20.
        // After 1.1 s the guard is backing off (atras), and by 4.1 s it has stopped backing off.
        Host.Collide(l.guard, l.snake);
        Assert.True(l.guard.animation.IsPlaying("punch"));
        Assert.Equal(20, Find("punch(Clone)").GetComponent<Rigidbody>().velocity.magnitude, 3);
        Level.Run(1.1f);
        Assert.True(guard.atras);
        Assert.True(l.guard.animation.IsPlaying("atras"));
        Level.Run(3);
        Assert.False(guard.atras);

        // After a second punch, a wall tagged pared hit during the back-off is expected to end it
        // at once.
        Host.Collide(l.guard, l.snake);
        Level.Run(1.1f);
        Host.Collide(l.guard, Level.Make("wall", "pared", 0, 0));
        Assert.False(guard.atras);
    }

    [Fact]
    public void GuardIsKnockedDownWhenSnakeJumps()
    {
        // While Snake plays jump, the same touch knocks the guard down and no punch clone is made.
        l.snake.animation.Play("jump", PlayMode.StopAll);
        Host.Collide(l.guard, l.snake);
        Assert.True(l.guard.animation.IsPlaying("die2"));
        Assert.Null(Find("punch(Clone)"));
    }

    [Fact]
    public void PlayerBulletsStaggerTheGuardAndTheThirdKillsIt()
    {
        // Any object tagged balaPlayer counts as Snake's bullet here. The first hit leaves vida at
        // 2, plays die1 and stops the guard for about 2 s.
        var shot = Level.Make("shot", "balaPlayer", 0, 0);
        Host.Collide(shot, l.guard);
        Assert.Equal(2, guard.vida);
        Assert.True(l.guard.animation.IsPlaying("die1"));
        Assert.True(guard.stop);
        Level.Run(2.1f);
        Assert.False(guard.stop);
        // Two more hits kill the guard. The test expects one die sound, the Rigidbody gone (so
        // Frame no longer moves it), the vision object destroyed and Alarma.contando set. Three
        // seconds later the guard object is gone as well.
        Host.Collide(shot, l.guard);
        Host.Collide(shot, l.guard);
        Level.Run(0.1f);
        Assert.Equal(1, Logged("sound die"));
        Assert.Null(l.guard.GetComponent<Rigidbody>());
        Assert.Null(Find("vision"));
        Assert.True(Alarma.contando);
        Assert.True(l.guard.animation.IsPlaying("die2"));
        Level.Run(3);
        Assert.Null(Find("guard"));
    }

    [Fact]
    public void AlarmGoesOffTenSecondsAfterAGuardDiesUnlessSnakeIsSeen()
    {
        // The guard sees Snake and is then killed. The alarm it raised ends between 9.9 s and 10.1
        // s.
        Host.Trigger("OnTriggerEnter", l.vision, l.snake);
        guard.vida = 0;
        Level.Run(9.9f);
        Assert.True(Alarma.halarma);
        Level.Run(0.2f);
        Assert.False(Alarma.halarma);

        // The dead guard's vision is gone, so a new sight object is made. The sighting at 5 s
        // clears contando, and Alarma resets its count to 0 while contando is false. So 6 s later,
        // 11 s after contando was set, the alarm is still on; without that sighting it would have
        // ended at 10 s.
        var sight = Level.Make("another guard's sight", "Untagged", 0, 0);
        sight.AddComponent<Vision>().snake = l.snake;
        Host.Trigger("OnTriggerEnter", sight, l.snake);
        Alarma.contando = true;
        Level.Run(5);
        Host.Trigger("OnTriggerStay", sight, l.snake);
        Level.Run(6);
        Assert.True(Alarma.halarma);
    }

    [Fact]
    public void EnemyBulletTakesOneHealthAndTheHudShowsIt()
    {
        // Reloading level 2 must refill health from 3 to 20. Of the three contacts, only the
        // bullet template, which carries balaenemigo, should cost health; the balaPlayer shot and
        // the pared wall do not. One frame later the HUD shows numero19.
        contadorvidas.toques = 3;
        Application.LoadLevel(2);
        Level.Run(2 * Host.step);
        Assert.Equal(20, contadorvidas.toques);
        Host.Collide(Find("bullet"), Level.current.snake);
        Host.Collide(Level.Make("shot", "balaPlayer", 0, 0), Level.current.snake);
        Host.Collide(Level.Make("wall", "pared", 0, 0), Level.current.snake);
        Level.Run(Host.step);
        Assert.Equal(19, contadorvidas.toques);
        Assert.Equal("numero19", Level.current.health.GetComponent<GUITexture>().texture.name);
    }

    [Fact]
    public void MenuListsOpenAndAChoiceShowsInItsBox()
    {
        // The menu buttons sit at y 10: ARMS at x 30 and ITEMS at x 160, with their entries below.
        // Each of the four clicks sounds once. After both choices the labels drawn are the two
        // chosen entries, then ITEMS, ARMS, PAUSE and CODEC, in draw order.
        Level.Click(30, 10);
        Assert.Contains("FA-MAS :0", Host.labels);
        Level.Click(30, 170);
        Level.Click(160, 10);
        Assert.Contains("BOX", Host.labels);
        Assert.Contains("RATIONS :0", Host.labels);
        Assert.Contains("Target Lv ;0", Host.labels);
        Level.Click(160, 170);
        Level.Run(Host.step);
        Assert.Equal(new[] { "FA-MAS :0", "RATIONS :0", "ITEMS", "ARMS", "PAUSE", "CODEC" }, Host.labels);
        Assert.Equal(4, Logged("sound click"));
    }

    [Fact]
    public void RationRefillsHealthOnlyWhenSelectedHeldAndLow()
    {
        // With rations selected (item 3) and one held, health 3 is left alone. Health 2 refills to
        // 20 and spends the ration. At health 1 with no ration left, nothing changes.
        menu.item = 3;
        menu.ration = 1;
        contadorvidas.toques = 3;
        Level.Run(0.1f);
        Assert.Equal(3, contadorvidas.toques);
        contadorvidas.toques = 2;
        Level.Run(Host.step);
        Assert.Equal(20, contadorvidas.toques);
        Assert.Equal(0, menu.ration);
        Assert.Equal(1, Logged("sound vida"));
        contadorvidas.toques = 1;
        Level.Run(Host.step);
        Assert.Equal(1, contadorvidas.toques);
    }

    [Fact]
    public void KeycardsSetTheCardLevelAndDoorsOpenAtIt()
    {
        // At card level 0 the door stays shut even for the guard. The level-1 card sets targeta to
        // 1 and is destroyed, after which the door opens.
        Host.Trigger("OnTriggerStay", l.door, l.guard);
        Assert.True(l.door.animation.IsPlaying("close"));
        Host.Trigger("OnTriggerEnter", l.card, l.snake);
        Assert.Equal(1, menu.targeta);
        Assert.Null(Find("card"));
        Host.Trigger("OnTriggerStay", l.door, l.guard);
        Assert.True(l.door.animation.IsPlaying("open"));

        // A level-2 door stays shut to Snake at card level 1 and opens once targeta2 is taken.
        // targeta3 is expected to raise the level to 3.
        l.door.GetComponent<puertaautomatica>().levelpuerta = 2;
        Host.Trigger("OnTriggerStay", l.door, l.snake);
        Assert.True(l.door.animation.IsPlaying("close"));
        var card2 = Level.Make("card2", "Untagged", 0, 0);
        card2.AddComponent<targeta2>().sound = new AudioClip("card");
        Host.Trigger("OnTriggerEnter", card2, l.snake);
        Host.Trigger("OnTriggerStay", l.door, l.snake);
        Assert.True(l.door.animation.IsPlaying("open"));
        var card3 = Level.Make("card3", "Untagged", 0, 0);
        card3.AddComponent<targeta3>().sound = new AudioClip("card");
        Host.Trigger("OnTriggerEnter", card3, l.snake);
        Assert.Equal(3, menu.targeta);
    }

    [Fact]
    public void CodecHidesTheMenuAndFreezesGuardsUntilPressedAgain()
    {
        // (310, 10) is the CODEC button. While the codec is open, ARMS and ITEMS are not drawn and
        // the guard stays put for 0.5 s. A second press brings the menu back and the guard moves
        // again.
        Level.Run(0.5f);
        Level.Click(310, 10);
        Level.Run(Host.step);
        Assert.DoesNotContain("ARMS", Host.labels);
        Assert.DoesNotContain("ITEMS", Host.labels);
        Vector3 at = l.guard.transform.position;
        Level.Run(0.5f);
        Assert.Equal(at, l.guard.transform.position);
        Level.Click(310, 10);
        Level.Run(0.5f);
        Assert.Contains("ARMS", Host.labels);
        Assert.NotEqual(at, l.guard.transform.position);
    }

    [Fact]
    public void PauseFreezesGuardsAndWaitsUntilContinue()
    {
        // (460, 10) is PAUSE. While paused, 3 s pass with the guard in place and way still 0, even
        // after the way1 contact. After Continue, pressed at the same spot, 2.1 s bring way to 2.
        Level.Run(0.5f);
        Level.Click(460, 10);
        Vector3 at = l.guard.transform.position;
        Host.Collide(l.guard, l.ways[0]);
        Level.Run(3);
        Assert.Equal(at, l.guard.transform.position);
        Assert.Equal(0, guard.way);
        Level.Click(460, 10);
        Level.Run(2.1f);
        Assert.Equal(2, guard.way);
    }

    [Fact]
    public void RestartReloadsTheLevelAndQuitLoadsTheTitle()
    {
        // The pause menu's entries lie below PAUSE. The entry at y 90 restarts: it should log a
        // second level 2 load (the constructor's was the first), build a new Level and leave
        // timeScale at 1. The entry at y 170 loads level 0, the title, whose newgame pad exists.
        Level.Click(460, 10);
        Level.Click(460, 90);
        Assert.Equal(2, Logged("level 2 loaded"));
        Assert.NotSame(l, Level.current);
        Assert.Equal(1, Time.timeScale);
        Level.Click(460, 10);
        Level.Click(460, 170);
        Assert.Equal(0, Application.loadedLevel);
        Assert.NotNull(Level.current.newgame);
    }

    [Fact]
    public void BossDeathLoadsLevelEight()
    {
        // boss1muere watches the guard given as Enemy. While the guard lives, the level stays 2;
        // one frame after vida reaches 0, level 8 is loaded.
        Level.Make("boss", "Untagged", 0, 0).AddComponent<boss1muere>().Enemy = l.guard;
        Level.Run(Host.step);
        Assert.Equal(2, Application.loadedLevel);
        guard.vida = 0;
        Level.Run(Host.step);
        Assert.Equal(8, Application.loadedLevel);
    }

    [Fact]
    public void OnlyAPlayerBulletTripsTheElectricFloorSwitch()
    {
        // The lever gets only an Animation and no Collider. Snake's touch leaves the floor in
        // place. A balaPlayer shot turns the lever off and destroys both the floor and the switch.
        var lever = new GameObject("lever");
        lever.AddComponent<Animation>();
        var button = Level.Make("switch", "Untagged", 0, 0).AddComponent<botonelec>();
        button.i = lever;
        button.sueloelectrificado = Level.Make("floor", "Untagged", 0, 0);
        Host.Collide(l.snake, button.gameObject);
        Assert.NotNull(Find("floor"));
        Host.Collide(Level.Make("shot", "balaPlayer", 0, 0), button.gameObject);
        Assert.True(lever.animation.IsPlaying("off"));
        Assert.Null(Find("floor"));
        Assert.Null(Find("switch"));
    }

    [Fact]
    public void BulletsVanishOnTheirTargetOrAWallOnly()
    {
        // A player bullet touching Snake and an enemy bullet touching the guard must both survive.
        // Each one vanishes on its own target.
        var mine = Level.Make("mine", "balaPlayer", 0, 0);
        mine.AddComponent<balaePlayer>();
        var theirs = Level.Make("theirs", "Untagged", 0, 0);
        theirs.AddComponent<balaenemigo>();
        Host.Collide(mine, l.snake);
        Host.Collide(theirs, l.guard);
        Assert.NotNull(Find("mine"));
        Assert.NotNull(Find("theirs"));
        Host.Collide(mine, l.guard);
        Host.Collide(theirs, l.snake);
        Assert.Null(Find("mine"));
        Assert.Null(Find("theirs"));

        // The second pair have empty tags and reuse the first pair's names. Find skips objects
        // marked destroyed, so it can only see the new ones. A pared wall is expected to remove
        // either kind.
        var wall = Level.Make("wall", "pared", 0, 0);
        foreach (var bullet in new Component[] { Level.Make("mine", "", 0, 0).AddComponent<balaePlayer>(), Level.Make("theirs", "", 0, 0).AddComponent<balaenemigo>() })
        {
            Host.Collide(bullet.gameObject, wall);
            Assert.Null(Find(bullet.gameObject.name));
        }
    }
}
