// The start: this example plays the engine's part, as Unity's scenes would. It builds the title
// scene and level 2 in code, runs the frames on the engine stand-in in stubs/, reports the contacts
// that physics would, and prints one short scripted play. Art and sound are blank placeholders.
using System;
using UnityEngine;

/// <summary>
/// Holds the objects of the scene built last, so Main and the tests can reach them. Every Build
/// replaces current.
/// </summary>
public class Level
{
    public static Level current;
    public Joystick newgame;
    public GameObject snake, health, guard, vision, gun, card, door;
    public GameObject[] ways = new GameObject[4];

    public static void Build(int level)
    {
        // Only levels 0 and 2 are built. Any other index leaves current null and the scene empty,
        // as when the title's VR pad loads 9.
        current = level == 0 ? Title() : level == 2 ? Level2() : null;
    }

    public static GameObject Make(string name, string tag, float x, float z)
    {
        // Every made object gets a Collider, so Host.Trigger has one to pass to each side. y is
        // always 0.
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, 0, z);
        o.AddComponent<Collider>();
        return o;
    }

    public static Joystick Pad(string name, float x, float y)
    {
        // pixelInset is the pad's hit area in GUI coordinates. Pad("New game", 100, 300) covers x
        // 100 to 250 and y 300 to 360, so Click(110, 310) lands inside it.
        var o = new GameObject(name);
        o.AddComponent<GUITexture>().pixelInset = new Rect(x, y, 150, 60);
        return o.AddComponent<Joystick>();
    }

    static Level Title()
    {
        var l = new Level();
        var o = new GameObject("titles");
        o.AddComponent<GUITexture>();
        var t = o.AddComponent<titulos>();
        t.disparosound = new AudioClip("disparo");
        t.newgameJoystick = l.newgame = Pad("New game", 100, 300);
        t.EXITgameJoystick = Pad("Exit", 100, 400);
        t.VRgameJoystick = Pad("VR", 300, 300);
        return l;
    }

    static Level Level2()
    {
        var l = new Level();
        l.snake = Make("Snake", "Player", -6, 20);
        l.snake.AddComponent<Animation>();
        l.snake.AddComponent<contadorvidas>();
        l.snake.AddComponent<CameraRelativeControl>();

        var hud = new GameObject("HUD");
        hud.AddComponent<GUITexture>();
        var m = hud.AddComponent<menu>();
        m.vidasound = new AudioClip("vida");
        m.cosa = new AudioClip("click");
        hud.AddComponent<pause>();
        hud.AddComponent<CODEC>();
        hud.AddComponent<Alarma>();
        l.health = new GameObject("health");
        l.health.AddComponent<GUITexture>();
        var v = l.health.AddComponent<vidaspantalla>();
        // The fields numero0 to numero20 are filled by name, 21 textures in all. A missing field
        // makes GetField return null, and SetValue then throws.
        for (int i = 0; i <= 20; i++)
            typeof(vidaspantalla).GetField("numero" + i).SetValue(v, new Texture2D("numero" + i));

        // Prefabs, out of the way: the gun's bullet and the punch both carry balaenemigo.
        var bullet = Make("bullet", "Untagged", 0, -100);
        // The two templates sit at z -100, and their Rigidbodies go to the gun and the guard. The
        // tests look for their clones, bullet(Clone) and punch(Clone).
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<balaenemigo>();
        var punch = Make("punch", "Untagged", 0, -100);
        punch.AddComponent<Rigidbody>();
        punch.AddComponent<balaenemigo>();

        l.guard = Make("guard", "Enemy", 0, 0);
        l.guard.AddComponent<Rigidbody>();
        l.guard.AddComponent<Animation>();
        l.vision = Make("vision", "Untagged", 0, 0);
        l.vision.AddComponent<Vision>().snake = l.snake;
        var s = l.guard.AddComponent<seguir>();
        s.enemy = l.guard;
        s.snake = l.snake;
        s.targetplayer = l.snake.transform;
        s.vision = l.vision;
        s.projectile = punch.GetComponent<Rigidbody>();
        s.punetazosound = new AudioClip("punetazo");
        s.diesound = new AudioClip("die");
        // The patrol corners are listed in order from way1 to way4: (0, 6), (6, 6), (6, -2), (0,
        // -2). Each object is tagged with its own name.
        float[,] way = { { 0, 6 }, { 6, 6 }, { 6, -2 }, { 0, -2 } };
        for (int i = 0; i < 4; i++)
            l.ways[i] = Make("way" + (i + 1), "way" + (i + 1), way[i, 0], way[i, 1]);
        s.target = l.ways[0].transform;
        s.target2 = l.ways[1].transform;
        s.target3 = l.ways[2].transform;
        s.target4 = l.ways[3].transform;

        l.gun = Make("gun", "Untagged", 0, 0);
        var d = l.gun.AddComponent<Disparo>();
        d.projectile = bullet.GetComponent<Rigidbody>();
        // One object, the guard, fills all three of the gun's guard references.
        d.enemy = d.enemypadre = d.enemyhijo = l.guard;
        d.disparosound = new AudioClip("disparo");

        l.card = Make("card", "Untagged", -8, 22);
        l.card.AddComponent<targeta1>().sound = new AudioClip("card");
        l.door = Make("door", "Untagged", -8, 24);
        l.door.AddComponent<Animation>();
        var p = l.door.AddComponent<puertaautomatica>();
        p.puerta = l.door;
        p.levelpuerta = 1;
        return l;
    }

    /// <summary>
    /// The HUD line logged last; a HUD that has not changed is not logged again.
    /// </summary>
    static string shown;

    // Runs frames, each after the contacts that physics reports, and shows what the HUD draws.
    public static void Run(float seconds, Func<bool> until = null, Action physics = null)
    {
        // Runs seconds / step frames: Run(Host.step) is one frame and Run(0.5f) about 25. until is
        // checked before each frame and stops the run the first time it is true. physics runs
        // before each Frame, so its messages arrive ahead of that frame's Update.
        for (int i = 0; i < seconds / Host.step && until?.Invoke() != true; i++)
        {
            physics?.Invoke();
            Host.Frame();
            // The health name is read with null checks, because the title scene has no health
            // object and the texture may still be unset.
            string hud = string.Join(" | ", Host.labels) + "  health: " + current?.health?.GetComponent<GUITexture>().texture?.name;
            if (Host.labels.Count > 0 && hud != shown)
                Host.Log("HUD: " + (shown = hud));
        }
    }

    /// <summary>
    /// The press lasts one frame, the frame in which OnGUI sees pressStarted. Releasing afterwards
    /// lets the next Click start a new press.
    /// </summary>
    public static void Click(float x, float y)
    {
        Host.Press(x, y);
        Run(Host.step);
        Host.Release();
    }

    /// <summary>
    /// Returns false for a null a, which covers a Find that has not found the clone yet. Within 1
    /// unit counts as near.
    /// </summary>
    public static bool Near(GameObject a, GameObject b) => a != null && Vector3.Distance(a.transform.position, b.transform.position) < 1;

    static void Main()
    {
        // Set before Build(0), so the level 2 load that New game asks for is built at the end of
        // the click's frame.
        Host.buildLevel = Build;
        Build(0);
        Host.Log("title screen: a finger on the New game pad");
        Click(110, 310);
        // current now holds level 2, built in the click's frame.
        Level l = current;

        Host.Log("the guard patrols to its first waypoint");
        // Runs for up to 10 s, stopping once the guard is within 1 unit of way1. The contact is
        // then reported by hand.
        Run(10, () => Near(l.guard, l.ways[0]));
        Host.Collide(l.guard, l.ways[0]);
        Run(2.5f);

        Host.Log("Snake walks into the guard's sight, and into its gun's range");
        Host.Trigger("OnTriggerEnter", l.vision, l.snake);
        // The gun's trigger stay goes out before every frame until a bullet clone is within 1 unit
        // of Snake or 5 s pass. Find gives null until a clone exists.
        Run(5, () => Near(GameObject.Find("bullet(Clone)"), l.snake), () => Host.Trigger("OnTriggerStay", l.gun, l.snake));
        Host.Collide(GameObject.Find("bullet(Clone)"), l.snake);
        Host.Trigger("OnTriggerExit", l.gun, l.snake);
        Run(0.5f);

        Host.Log("Snake takes the card and walks to the door");
        Host.Trigger("OnTriggerEnter", l.card, l.snake);
        Host.Trigger("OnTriggerStay", l.door, l.snake);
        Run(0.5f);

        Host.Log("ITEMS, then BOX");
        // (160, 10) opens ITEMS, and (160, 90) chooses BOX.
        Click(160, 10);
        Click(160, 90);
        Run(0.5f);
        Host.Log("PAUSE, a second, then Continue");
        // (460, 10) is PAUSE, and a second press at the same spot continues.
        Click(460, 10);
        Run(1);
        Click(460, 10);
        Run(0.5f);
    }
}
