// The engine's part: builds in code what the level's scene would hold, with the names, tags and
// fields that the scripts look for. Art is left out and each sound is a named, blank clip.
using UnityEngine;
using UnityEngine.UI;

public class Level
{
    /// <summary>
    /// Kept so that Program and the tests can call the player's methods and read its transform
    /// without searching the scene.
    /// </summary>
    public readonly playercontrol player;

    /// <summary>Starts a new scene and builds the level from left to right in it.</summary>
    public Level()
    {
        // Must come first: each GameObject constructor adds itself to the engine's object list,
        // which this call empties.
        Engine.NewScene();
        // Inactive template: the frame loop, physics and Find skip inactive objects, so it never
        // runs itself; Musuh and finish pass it on as Spawn_Apass, and its clones show up as
        // "efek(Clone)".
        var efek = new GameObject("efek");
        efek.SetActive(false);
        // Bullet template for playercontrol.peluru; its clones come out active, because
        // Instantiate builds a fresh GameObject, which starts active.
        var peluru = Box("peluru", 0, 0, 0.3f, 0.2f, "bullet");
        peluru.SetActive(false);
        var p = peluru.AddComponent<peluru>();
        p.speed = 10;
        p.lifetime = 2;
        // Gravity 0 leaves it moving only by peluru's own Translate; the Rigidbody2D still
        // matters, because Physics skips any pair in which neither collider has one.
        peluru.AddComponent<Rigidbody2D>().gravityScale = 0;
        var burung = Box("Enemy_Burung", 0, 0, 1, 1);
        burung.SetActive(false);
        Musuh(burung, "burung", efek).speed = 6;

        var sound = new GameObject("Soundsystem");
        var ss = sound.AddComponent<Soundsystem>();
        ss.audioSource = sound.AddComponent<AudioSource>();
        // Gives each AudioClip field a blank clip named after the field, so PlayOneShot prints,
        // say, "[shoot]" instead of throwing on a null clip's name.
        foreach (var f in typeof(Soundsystem).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(ss, new AudioClip { name = f.Name });
        // GameSystem.Start writes into both Texts and both panels on the first frame, so all four
        // are set here before any frame runs.
        var gs = new GameObject("GameSystem").AddComponent<GameSystem>();
        gs.Score = new GameObject("skor").AddComponent<Text>();
        gs.Nyawa = new GameObject("nyawa").AddComponent<Text>();
        gs.panel_menang = new GameObject("menang");
        gs.panel_menang.SetActive(false);
        gs.panel_kalah = new GameObject("kalah");
        gs.panel_kalah.SetActive(false);

        // The ground top is y 0; this piece spans x -10 to 50 and the next 54 to 100, leaving the
        // pit from 50 to 54.
        Box("tanah", 20, -1, 60, 2);
        Box("tanah", 77, -1, 46, 2);
        // Under the pit, and under both ends of the ground.
        Box("enemy_end", 45, -4, 130, 1, "enemy_end", true);

        // A 1×1 box at scale 0.8 is 0.8 tall, so at y 0.4 its bottom just meets the ground top.
        var cha = Box("Char", 0, 0.4f, 1, 1, "Player");
        cha.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        player = cha.AddComponent<playercontrol>();
        player.peluru = peluru;
        player.Enemy_Burung = burung;
        player.posisibatas = new[] { -8f, 8f };
        player.waktu_spawn_burung = 5;
        // Default gravityScale 1; against the enemies' 0, Physics makes the player the body that
        // gives way.
        cha.AddComponent<Rigidbody2D>();
        var anim = cha.AddComponent<Animator>();
        // When one of these triggers fires, the animator's step sends spawn_nembak and then
        // cek_tmbk to Char's scripts.
        foreach (var s in new[] { "idle_shoot", "run_shoot", "jump_shoot" })
            anim.events[s] = new[] { "spawn_nembak", "cek_tmbk" };
        cha.AddComponent<SpriteRenderer>();
        var kamera = new GameObject("Main Camera");
        kamera.AddComponent<Camera>();
        kamera.AddComponent<camerafollow>().player = cha.transform;

        var popup = Box("popup", 4, 1.5f, 3, 3, "Untagged", true);
        var ps = popup.AddComponent<popup_system>();
        ps.Tutorial = new tutorial { Tulisan = "Panah untuk jalan dan lompat, tembak musuhnya!" };
        ps.Tulisan = popup.AddComponent<Text>();
        anim = popup.AddComponent<Animator>();
        anim.events["start"] = new[] { "Play" };
        anim.events["end"] = new[] { "reset" };

        Musuh(Box("jamur", 10, 0.5f, 1, 1, "jamur"), "jamur", efek).GetComponent<Animator>().events["dead"] = new[] { "destroy" };
        Box("checkpoint", 16, 1, 1, 2, "checkpoint", true);
        Musuh(Box("kura", 22, 0.5f, 1, 1, "kura"), "kura", efek);
        Box("batu", 28, 0.5f, 1, 1, "batu", true);
        Box("trampoline", 34, 0.5f, 1, 1, "trampoline");
        var lebah = Box("lebah", 42, 3, 1, 1, "lebah");
        Musuh(lebah, "lebah", efek).speed = 2;
        lebah.AddComponent<AudioSource>();
        // This second, 6×6 trigger box spans x 39 to 45 and y 0 to 6; GetComponent still finds the
        // 1×1 body box, which Box added first.
        var jangkauan = lebah.AddComponent<BoxCollider2D>();
        jangkauan.size = new Vector2(6, 6);
        jangkauan.isTrigger = true;
        Box("moving", 60, 1.5f, 3, 0.5f, "moving").AddComponent<geser>();
        Box("boss", 70, 1, 2, 2, "boss");
        Musuh(Box("kontol", 78, 0.5f, 1, 1), "kontol", efek);
        var hiasan = new GameObject("hiasan");
        hiasan.transform.position = new Vector3(84, 2, 0);
        hiasan.AddComponent<Event_Muter>();
        hiasan.AddComponent<Animator>();
        Box("finish", 90, 0.5f, 1, 1, "Untagged", true).AddComponent<finish>().Spawn_Apass = efek;
    }

    /// <summary>
    /// The size is unscaled; BoxCollider2D.Size multiplies it by the object's absolute localScale
    /// when Physics measures overlaps.
    /// </summary>
    static GameObject Box(string name, float x, float y, float w, float h, string tag = "Untagged", bool trigger = false)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        var box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return o;
    }

    /// <summary>
    /// Returns the Enemy_System so that callers can override its speed; gravityScale 0 keeps the
    /// enemy where it is placed instead of falling.
    /// </summary>
    static Enemy_System Musuh(GameObject o, string id, GameObject efek)
    {
        var e = o.AddComponent<Enemy_System>();
        e.id_enemy = id;
        e.speed = 1;
        e.Horizontal = true;
        e.jaraknyo = 1.5f;
        e.Spawn_Apass = efek;
        o.AddComponent<Rigidbody2D>().gravityScale = 0;
        o.AddComponent<Animator>();
        return e;
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Frame();
    }

    /// <summary>Holds the key for n frames, then releases it in one more.</summary>
    public static void Hold(KeyCode key, int n)
    {
        // The down event shows only in the first held frame, since each frame clears it; the extra
        // frame lets scripts see GetKeyUp.
        Input.Press(key);
        Frames(n);
        Input.Release(key);
        Frames(1);
    }
}

/// <summary>The moving platform's animation clip: slides it to and fro, 3 units each way.</summary>
public class geser : MonoBehaviour
{
    float x0, t;

    void Start()
    {
        x0 = transform.position.x;
    }

    void Update()
    {
        t += Time.deltaTime;
        // From x0 = 60 this gives x between 57 and 63, one full sweep every 2π seconds, about 314
        // frames.
        transform.position = new Vector3(x0 + 3f * (float)System.Math.Sin(t), transform.position.y, 0f);
    }
}
