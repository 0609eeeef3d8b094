/*
 * Plays the level that Level builds, driving it as Program does and checking positions,
 * velocities, UI text, animator states, PlayerPrefs and console output. xUnit makes a new instance
 * for each test, so the constructor gives every test a freshly built scene after putting the
 * shared statics back. Tests move the player with held keys, with direct calls to playercontrol,
 * or with Put, which places it at rest, then advance a counted number of frames; at 0.02 s a
 * frame, 50 frames make one second.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the stand-in's one scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the level as play/ builds it, from the start, with the game's statics and
/// PlayerPrefs set back, driving it as the host does.
/// </summary>
public class GameTests
{
    readonly Level level;
    readonly Transform cha;
    readonly GameSystem gs;

    public GameTests()
    {
        // Data, the camera flags, playercontrol.save_x and save_y and the PlayerPrefs file all
        // outlive a Level, so they are reset before it is built; GameSystem reads Data on the
        // first frame.
        Data.score = 0;
        Data.nyawa = 3;
        Data.winner = false;
        camerafollow.besar = camerafollow.boss = false;
        playercontrol.save_x = playercontrol.save_y = 0;
        PlayerPrefs.DeleteAll();
        level = new Level();
        cha = level.player.transform;
        gs = Object.FindObjectOfType<GameSystem>();
    }

    Transform Find(string name) => GameObject.Find(name).transform;
    float VelocityY => cha.GetComponent<Rigidbody2D>().velocity.y;

    /// <summary>Places the player, at rest, beside the object under test.</summary>
    void Put(float x, float y)
    {
        cha.position = new Vector3(x, y, 0);
        // Zeroing the velocity keeps an earlier fall from carrying into the placed position.
        cha.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
    }

    string LivesAfter(float x, float y, int frames)
    {
        Put(x, y);
        Level.Frames(frames);
        return gs.Nyawa.text;
    }

    [Fact]
    public void WalkingMovesAndFacesAndStops()
    {
        // Expects 5 units over the 50 held frames, and no drift in the release frame or the ten
        // after.
        Level.Hold(KeyCode.RightArrow, 50);
        Assert.Equal(5f, cha.position.x, 2);
        Assert.Equal(0.8f, cha.localScale.x);
        Level.Frames(10);
        Assert.Equal(5f, cha.position.x, 2);
        Level.Hold(KeyCode.LeftArrow, 1);
        Assert.Equal(-0.8f, cha.localScale.x);
    }

    [Fact]
    public void JumpingLiftsOnlyFromTheGround()
    {
        Level.Frames(1);
        Input.Press(KeyCode.UpArrow);
        Level.Frames(50);
        Assert.True(cha.position.y > 2);
        float falling = VelocityY;
        // A second press in mid-air must not lift: the fall speed keeps growing.
        Input.Press(KeyCode.UpArrow);
        Level.Frames(1);
        Assert.True(VelocityY < falling);
        Level.Frames(100);
        Assert.Equal(0.4f, cha.position.y, 2);
    }

    [Fact]
    public void ShootingAnEnemyRemovesAndCountsIt()
    {
        var jamur = GameObject.Find("jamur");
        Put(14, 0.4f);
        // A one-frame hold turns the player left before it fires at the jamur at x 10.
        Level.Hold(KeyCode.LeftArrow, 1);
        level.player.tembax();
        Level.Frames(1);
        var bullet = Find("peluru(Clone)");
        float x = bullet.position.x;
        Assert.True(x < cha.position.x);
        Level.Frames(2);
        Assert.True(bullet.position.x < x);
        Level.Frames(40);
        Assert.DoesNotContain(jamur, Engine.objects);
        Assert.Equal("250", gs.Score.text);
        Assert.Equal(1, PlayerPrefs.GetInt("enemy"));
        Assert.NotNull(GameObject.Find("efek(Clone)"));
    }

    [Fact]
    public void LookingAroundWidensTheCamera()
    {
        var camera = Find("Main Camera").GetComponent<Camera>();
        level.player.btn_mantau_aktif();
        Level.Frames(1);
        Assert.Equal(8f, camera.orthographicSize);
        level.player.btn_mantau_off();
        Level.Frames(1);
        Assert.Equal(5f, camera.orthographicSize);
        camerafollow.boss = true;
        level.player.btn_mantau_aktif();
        level.player.btn_mantau_off();
        Level.Frames(1);
        Assert.Equal(8f, camera.orthographicSize);
    }

    [Fact]
    public void PopupShowsWhileThePlayerStandsInIt()
    {
        var popup = GameObject.Find("popup");
        Put(4, 0.4f);
        Level.Frames(2);
        Assert.Equal(popup.GetComponent<popup_system>().Tutorial.Tulisan, popup.GetComponent<Text>().text);
        Assert.Equal("start", popup.GetComponent<Animator>().state);
        Put(0, 0.4f);
        Level.Frames(2);
        Assert.Equal("kosong", popup.GetComponent<Animator>().state);
    }

    [Fact]
    public void StompingTheJamurRemovesIt()
    {
        var jamur = Find("jamur");
        // Dropped from y 2 onto the jamur, whose top is y 1: no life is lost and the player
        // bounces up.
        Assert.Equal("3", LivesAfter(jamur.position.x, 2, 25));
        Assert.True(VelocityY > 4);
        Assert.DoesNotContain(jamur.gameObject, Engine.objects);
        Assert.Equal(1, PlayerPrefs.GetInt("enemy"));
    }

    [Fact]
    public void WalkingIntoTheJamurCostsALife()
    {
        Level.Frames(1);
        Put(Find("jamur").position.x - 1, 0.4f);
        Level.Hold(KeyCode.RightArrow, 5);
        Assert.Equal("2", gs.Nyawa.text);
    }

    [Fact]
    public void KuraBatuAndBossCostLives()
    {
        Level.Frames(1);
        // Stomping the kura still costs a life, unlike the jamur.
        Assert.Equal("2", LivesAfter(Find("kura").position.x, 2, 25));
        Assert.True(VelocityY > 4);
        Assert.Equal("1", LivesAfter(28, 0.4f, 1));
        // The boss box spans y 0 to 2, so from 2.5 the player lands on it without losing a life
        // and bounces.
        Assert.Equal("1", LivesAfter(70, 2.5f, 10));
        Assert.True(VelocityY > 4);
        // From the side: the player's x 68.25 to 69.05 overlaps the boss's 69 to 71 by 0.05.
        Assert.Equal("0", LivesAfter(68.65f, 0.4f, 1));
    }

    [Fact]
    public void LebahChasesFliesHomeAndGoesOnTouch()
    {
        var lebah = Find("lebah");
        // x 39.5 puts the player inside the lebah's range trigger, x 39 to 45.
        Put(39.5f, 0.4f);
        Level.Frames(20);
        Assert.True(lebah.position.y < 2.7f);
        Put(0, 0.4f);
        bool home = false;
        // Waits up to 100 frames for the lebah to be exactly back at its start, (42, 3).
        for (int i = 0; i < 100 && !home; i++)
        {
            Level.Frames(1);
            home = lebah.position.x == 42 && lebah.position.y == 3;
        }
        Assert.True(home);
        Put(lebah.position.x, lebah.position.y);
        Level.Frames(2);
        Assert.DoesNotContain(lebah.gameObject, Engine.objects);
    }

    [Fact]
    public void BurungFliesOverFromFiveSeconds()
    {
        // 245 frames are 4.9 s, just short of the 5 s that Level sets as waktu_spawn_burung.
        Level.Frames(245);
        Assert.Null(GameObject.Find("Enemy_Burung(Clone)"));
        GameObject burung = null;
        for (int i = 0; i < 600 && burung == null; i++)
        {
            Level.Frames(1);
            burung = GameObject.Find("Enemy_Burung(Clone)");
        }
        Assert.Equal(cha.position.y + 4.5f, burung.transform.position.y, 2);
        float x = 0;
        for (int i = 0; i < 1000 && Engine.objects.Contains(burung); i++)
        {
            x = burung.transform.position.x;
            Level.Frames(1);
        }
        // x is the last position seen before the clone was removed, expected about 20 units from
        // the player.
        Assert.InRange(System.Math.Abs(x - cha.position.x), 19.8f, 20f);
    }

    [Fact]
    public void PitSendsBackToTheCheckpointUntilTheLastLife()
    {
        Put(16, 0.4f);
        Level.Frames(1);
        void Fall(string lives)
        {
            // x 52 is over the pit between the two grounds, 50 to 54, so nothing stops the fall
            // until the enemy_end trigger below.
            Put(52, 2);
            for (int i = 0; i < 100 && gs.Nyawa.text != lives; i++) Level.Frames(1);
            Assert.Equal(lives, gs.Nyawa.text);
        }
        Fall("2");
        Assert.Equal(16f, cha.position.x);
        Assert.Equal(2f, cha.position.y);
        Fall("1");
        Assert.False(gs.panel_kalah.activeSelf);
        Fall("0");
        Assert.True(gs.panel_kalah.activeSelf);
        Level.Frames(60);
        Assert.Equal("mati", cha.GetComponent<Animator>().state);
    }

    [Fact]
    public void MovingPlatformCarriesAndTrampolineBounces()
    {
        Level.Frames(1);
        var platform = Find("moving");
        // The platform's top is y 1.75; the player's bottom starts at 1.8 and settles on it.
        Put(platform.position.x, 2.2f);
        Level.Frames(10);
        float dx = cha.position.x - platform.position.x;
        Level.Frames(20);
        // The offset from the platform holds while it moves, so the player is carried.
        Assert.Equal(dx, cha.position.x - platform.position.x, 3);
        Input.Press(KeyCode.UpArrow);
        Level.Frames(5);
        float x = cha.position.x;
        Level.Frames(10);
        Assert.Equal(x, cha.position.x, 3);

        // Beside the trampoline: half widths 0.5 + 0.4 = 0.9, so 0.85 away the boxes overlap by
        // 0.05 from the side, which must not bounce.
        Put(34 - 0.85f, 0.4f);
        Level.Frames(2);
        Assert.True(VelocityY <= 0);
        Put(34, 2);
        Level.Frames(25);
        Assert.True(VelocityY > 8);
    }

    [Fact]
    public void FinishWinsTheGame()
    {
        Put(90, 0.4f);
        Level.Frames(1);
        Assert.True(gs.panel_menang.activeSelf);
    }

    [Fact]
    public void AchievementUnlocksAtTheTenthKillOnce()
    {
        var output = System.Console.Out;
        var log = new StringWriter();
        System.Console.SetOut(log);
        // Starting at 8, the lebah touch, the jamur stomp and the kura shot should bring the count
        // to 9, 10 and 11, so the message comes at the second kill only.
        PlayerPrefs.SetInt("enemy", 8);
        Level.Frames(1);
        Put(Find("lebah").position.x, 3);
        Level.Frames(2);
        Assert.DoesNotContain("Achievement", log.ToString());
        Put(Find("jamur").position.x, 2);
        Level.Frames(25);
        Assert.Contains("Achievement", log.ToString());
        Put(Find("kura").position.x - 3, 0.4f);
        level.player.tembax();
        Level.Frames(40);
        System.Console.SetOut(output);
        Assert.Equal(11, PlayerPrefs.GetInt("enemy"));
        Assert.Equal(2, log.ToString().Split("Achievement").Length);
    }

    [Fact]
    public void KontolKeepsItsRangeAndEventMuterSetsASpeed()
    {
        var anim = Find("hiasan").GetComponent<Animator>();
        // Zeroed so that the last check shows Event_Muter set a speed from 0.4 to 1.
        anim.speed = 0;
        var kontol = Find("kontol");
        for (int i = 0; i < 300; i++)
        {
            Level.Frames(1);
            // 78 ± 1.55 allows 0.05 beyond the jaraknyo of 1.5 that Musuh sets.
            Assert.InRange(kontol.position.x, 78 - 1.55f, 78 + 1.55f);
            Assert.Equal(0.8f, System.Math.Abs(kontol.localScale.x));
            Assert.Equal(0.8f, kontol.localScale.y);
        }
        Assert.InRange(anim.speed, 0.4f, 1f);
    }
}
