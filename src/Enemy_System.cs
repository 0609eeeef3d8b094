/*
 * Drives one enemy whose behaviour each frame is picked by the string in id_enemy: it patrols back
 * and forth around its spawn point, flies straight past the player, or chases the player and then
 * returns home. Awake and Start cache the scene's GameSystem, Soundsystem and the object named
 * "Char", record the spawn coordinates and pick a starting direction. Update then dispatches to
 * the movement method for that id. Collision and trigger callbacks switch the chase state or kill
 * the enemy, and destroy bumps a saved kill counter, spawns Spawn_Apass and removes the object.
 * tipe_musuh, cek_gerak and mati are static, so every enemy instance shares one value of each.
 */
using UnityEngine;

public class Enemy_System : MonoBehaviour
{
    public string id_enemy;
    /// <summary>
    /// Static, so each enemy's Awake overwrites it and the latest write wins across all instances.
    /// </summary>
    public static string tipe_musuh = null;
    /// <summary>
    /// Spawn coordinates captured in Start; they are the centre of the patrol range and the home
    /// target when returning.
    /// </summary>
    private float posx_now, posy_now;
    public bool Horizontal;
    /// <summary>
    /// Direction flag; in vertical patrols true means moving up.
    /// </summary>
    bool gerak_kanan;
    public static bool cek_gerak;
    /// <summary>
    /// Half-width of the patrol range in world units on either side of the spawn coordinate.
    /// </summary>
    public float jaraknyo;

    public float speed;
    Rigidbody2D rb;
    Animator anim;
    bool isdead;

    /// <summary>
    /// Chase and return flags used only by the "lebah" id and set by the trigger callbacks.
    /// </summary>
    [SerializeField] bool kejar;
    [SerializeField] bool pulang;
    [SerializeField] GameObject cha;
    Soundsystem soundsystem;
    GameSystem gameSystem;
    public GameObject Spawn_Apass;
    /// <summary>
    /// Position captured at the top of each Update; destroy spawns Spawn_Apass here.
    /// </summary>
    Vector3 pos;

    public static bool mati;
    /// <summary>
    /// Inspector speed saved so the "burung" id can be restored after being frozen.
    /// </summary>
    float speed_awal;

    private void Awake()
    {
        gameSystem = FindObjectOfType<GameSystem>();
        soundsystem = FindObjectOfType<Soundsystem>();
        // Set in Awake so the static already holds an id before any Start runs.
        tipe_musuh = id_enemy;
    }

    void Start ()
	{
        speed_awal = speed;
        cek_gerak = gerak_kanan;
        // Looked up by name; cek_arah, the "lebah" path and the "burung" path all read its
        // transform.
        cha = GameObject.Find("Char");
        anim = gameObject.GetComponent<Animator>();
        rb = gameObject.GetComponent<Rigidbody2D>();
		posx_now = transform.position.x;
		posy_now = transform.position.y;
        if (id_enemy == "kontol")
        {
            anim.Play("run");
        }
        // The "burung" id heads toward the player's side as seen at spawn; every other id picks a
        // direction at random.
        if (id_enemy == "burung")
        {
            cek_arah();
        } else
        {
            random_arah();
        }
        
	}

    private void Update()
    {
        pos = transform.position;
        if (id_enemy == "jamur")
        {
            jamur();
        } else if (id_enemy == "kura")
        {
            kura();
        } 
        else if (id_enemy == "lebah")
        {
            lebah();
        }
        else if (id_enemy == "burung")
        {
            burung();
            // The bird is frozen while playercontrol.isnani is false and resumes at its saved
            // speed otherwise. Because this runs after burung() has already moved, the new speed
            // takes effect next frame.
            if (playercontrol.isnani == false) { 
                speed = 0;
            } else
            {
                speed = speed_awal;
            }
        }
        else if (id_enemy == "kontol")
        {
            Gerak_kontol();
        }
    }

    void random_arah()
    {
        // The integer overload excludes its maximum, so rn is 0 or 1 with equal chance.
        int rn = Random.Range(0, 2);
        if (rn == 1)
        {
            gerak_kanan = true;
        }
        else
        {
            gerak_kanan = false;
        }
    }

    void jamur()
    {
        Gerak_kecil();
    }

    void kura()
    {
        Gerak_kecil();
    }

    void lebah()
    {
        

        // Beyond 15 units horizontally on either side of the player the enemy's AudioSource is
        // paused, and it is resumed once back inside that band; vertical distance is ignored.
        if (transform.position.x > cha.transform.position.x + 15 || transform.position.x < cha.transform.position.x - 15)
        {
            var isi_suara = GetComponent<AudioSource>();
            isi_suara.Pause();
        } else
        {
            var isi_suara = GetComponent<AudioSource>();
            isi_suara.UnPause();
        }

        // Neither flag set means patrol, kejar alone means chase, and pulang alone means go home.
        // If both are true no branch matches and the enemy stands still that frame.
        if (!kejar && !pulang)
        {
            Gerak_kecil();
        } else if (kejar == true && pulang == false)
        {
            gerak_ngikutin();
        } else if (kejar == false && pulang == true)
        {
            gerak_pulang();
        }

        
    }

    void burung()
    {
        gerak_lurus_horizontal();
    }

    void gerak_lurus_horizontal()
    {
        if (gerak_kanan)
        {
            transform.position = new Vector2(transform.position.x + speed * Time.deltaTime, transform.position.y);
            transform.localScale = new Vector2(1, transform.localScale.y);

            // Removed once 20 units past the player in its direction of travel, e.g. with the
            // player at x=10 a right-mover goes at x≥30. Destroy is called directly rather than
            // destroy(), so no kill is counted.
            if (transform.position.x >= (cha.transform.position.x + 20))
            {
                Destroy(gameObject);
            }
        }
        else
        {
            transform.position = new Vector2(transform.position.x - speed * Time.deltaTime, transform.position.y);
            transform.localScale = new Vector2(-1, transform.localScale.y);
            if (transform.position.x <= (cha.transform.position.x - 20))
            {
                Destroy(gameObject);
            }
        }
    }

    void cek_arah()
    {
        if (transform.position.x < cha.transform.position.x)
        {
            gerak_kanan = true;
        } else
        {
            gerak_kanan = false;
        }
    }

    void gerak_ngikutin()
    {
        Vector2 target = new Vector2(cha.transform.position.x, cha.transform.position.y);
        // MoveTowards caps each step at speed*deltaTime, never overshoots and follows both axes.
        transform.position = Vector2.MoveTowards(new Vector2(transform.position.x, transform.position.y), target, speed * Time.deltaTime);
        if (transform.position.x > cha.transform.position.x)
        {
            transform.localScale = new Vector2(-1, transform.localScale.y);
        } else
        {
            transform.localScale = new Vector2(1, transform.localScale.y);
        }
    }

    void gerak_pulang()
    {
        Vector2 target = new Vector2(posx_now, posy_now);
        transform.position = Vector2.MoveTowards(new Vector2(transform.position.x, transform.position.y), target, speed * Time.deltaTime);
        // Exact equality works because MoveTowards returns the target itself once it is within one
        // step. Reaching home clears pulang, so the next frame falls back to patrol.
        if (transform.position.x == posx_now)
        {
            if (transform.position.y == posy_now)
            {
                pulang = false;
            }
        }

        if (transform.position.x < posx_now)
        {
            transform.localScale = new Vector2(1, transform.localScale.y);
        }
        else
        {
            transform.localScale = new Vector2(-1, transform.localScale.y);
        }

    }


    void Gerak_kontol()
    {
        if (isdead == false)
        {

            if (Horizontal)
            {

                // Bounce limits: with posx_now 5 and jaraknyo 2 it turns left past 7 and right
                // below 3. The check runs before the move, so it can overshoot by one frame's
                // step.
                if (transform.position.x > posx_now + jaraknyo)
                    gerak_kanan = false;
                if (transform.position.x < posx_now - jaraknyo)
                    gerak_kanan = true;


                if (gerak_kanan)
                {
                    transform.position = new Vector2(transform.position.x + speed * Time.deltaTime, transform.position.y);
                    // Unlike Gerak_kecil, a fixed 0.8 scale is written on both axes.
                    transform.localScale = new Vector2(0.8f, 0.8f);
                }
                else
                {
                    transform.position = new Vector2(transform.position.x - speed * Time.deltaTime, transform.position.y);
                    transform.localScale = new Vector2(-0.8f, 0.8f);
                }
            }
            else
            {

                // Vertical mode reuses gerak_kanan to mean moving up.
                if (transform.position.y > posy_now + jaraknyo)
                    gerak_kanan = false;
                if (transform.position.y < posy_now - jaraknyo)
                    gerak_kanan = true;


                if (gerak_kanan)
                    transform.position = new Vector2(transform.position.x, transform.position.y + speed * Time.deltaTime);
                else
                    transform.position = new Vector2(transform.position.x, transform.position.y - speed * Time.deltaTime);
            }
        }
    }

    void Gerak_kecil()
    {
        // isdead is set only by a bullet hit, after which all movement here stops.
        if (isdead == false)
        {

            if (Horizontal)
            {

                if (transform.position.x > posx_now + jaraknyo)
                    gerak_kanan = false;
                if (transform.position.x < posx_now - jaraknyo)
                    gerak_kanan = true;

                if (gerak_kanan)
                {
                    transform.position = new Vector2(transform.position.x + speed * Time.deltaTime, transform.position.y);
                    transform.localScale = new Vector2(1, transform.localScale.y);
                }
                else
                {
                    transform.position = new Vector2(transform.position.x - speed * Time.deltaTime, transform.position.y);
                    transform.localScale = new Vector2(-1, transform.localScale.y);
                }
            }
            else
            {

                if (transform.position.y > posy_now + jaraknyo)
                    gerak_kanan = false;
                if (transform.position.y < posy_now - jaraknyo)
                    gerak_kanan = true;


                if (gerak_kanan)
                    transform.position = new Vector2(transform.position.x, transform.position.y + speed * Time.deltaTime);
                else
                    transform.position = new Vector2(transform.position.x, transform.position.y - speed * Time.deltaTime);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            if (id_enemy == "jamur")
            {
                // A stomp counts only when the player is more than 0.4 units above the enemy. It
                // plays the dead trigger and halts the enemy but neither scores nor destroys it
                // here.
                if (transform.position.y + 0.4f < col.transform.position.y)
                {
                    anim.SetTrigger("dead");
                    speed = 0;
                }
            } else if (id_enemy == "lebah")
            {
                // Touching the player removes these ids through destroy, so each still adds to the
                // kill counter.
                Debug.Log("nabrak");
                destroy();
            } else if (id_enemy == "burung")
            {
                destroy();
            }
        } else if (col.gameObject.CompareTag("bullet"))
        {
            // A bullet kill plays the sound, adds 250 to the score and lets GameSystem re-check
            // before removal.
            soundsystem.s_musuh_mati();
            Data.score += 250;
            gameSystem.ceknilai();
            isdead = true;
            anim.speed = 0;
            tipe_musuh = "mati";
            rb.gravityScale = 2;
            destroy();
        }
    }

    void OnTriggerEnter2D(Collider2D trig)
    {
        if (trig.gameObject.CompareTag("Player"))
        {
            if (id_enemy == "lebah")
            {
                // Entering the trigger starts the chase; leaving it switches to returning home.
                kejar = true;
                pulang = false;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D trig)
    {
        if (trig.gameObject.CompareTag("Player"))
        {
            if (id_enemy == "lebah")
            {
                kejar = false;
                pulang = true;
            }
        }
    }

    public void destroy()
    {
        // GetInt yields 0 for a missing key, so the first kill stores 1. The log below prints the
        // count from before the increment.
        int total_enemy = PlayerPrefs.GetInt("enemy");
        PlayerPrefs.SetInt("enemy", total_enemy + 1);
        An.Unlock_a_enemies();
        Debug.Log(total_enemy);
        // Uses pos from the most recent Update, not the current transform.
        Instantiate(Spawn_Apass, pos, Quaternion.identity);
        Destroy(gameObject);
    }
}
