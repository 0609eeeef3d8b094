/*
 * Drives a 2D platformer character from arrow-key input and physics callbacks. Update turns key
 * presses into a movement code (idMove) and a facing flag (arah), then Move translates the
 * transform and picks run animations, and Dead watches for a fall below y -10. The collision
 * callbacks track whether the player is airborne (isJump), parent it to moving platforms, bounce
 * it off enemies hit from above, and otherwise knock it back, blink the sprite, decrement
 * Data.nyawa and call gameSystem.ceknilai. Checkpoint triggers store a respawn point in static
 * fields, and enemy_end triggers teleport the player back to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class playercontrol : MonoBehaviour
{
    public GameObject Enemy_Burung;
    /// <summary>
    /// Set false by cek_m at the start of each Update and true again by Move in the same frame; the
    /// ground-contact callbacks also write it.
    /// </summary>
    public static bool m_game = true;
    /// <summary>
    /// True when facing right and false when facing left; spawn_nembak uses it to pick the bullet
    /// side, and checkpoints copy it into save_arah.
    /// </summary>
    public static bool arah = true;
    public static bool isDead;
    /// <summary>
    /// 0 is idle, 1 is right and 2 is left; Move acts only on 1 and 2.
    /// </summary>
    public static int idMove;
    private Rigidbody2D rb;
    private Animator anim;
    /// <summary>
    /// True while airborne: OnCollisionExit2D sets it and OnCollisionStay2D clears it. It gates
    /// Jump, the idle animation and the knockback pushes.
    /// </summary>
    private bool isJump = true;
    private GameSystem gameSystem;
    /// <summary>
    /// While set, Move fires run_shoot instead of run; cek_tmbk and Idle clear it.
    /// </summary>
    private bool tembak;
    public GameObject peluru;
    private Soundsystem soundsystem;

    /// <summary>
    /// Static, so every instance shares these values, and reset_semua does not clear them.
    /// </summary>
    public static float save_x;
    public static float save_y;
    private bool save_arah;
    /// <summary>
    /// Horizontal offsets from the player for bird spawns; Spawn_Burung picks one index at random,
    /// so the array needs at least one entry.
    /// </summary>
    public float[] posisibatas;
    public float waktu_spawn_burung;
    public static bool isnani;

    /// <summary>
    /// Static fields keep their values between instances, so Awake clears them here; arah is set
    /// separately in Start.
    /// </summary>
    private void reset_semua()
    {
        tembak = false;
        m_game = true;
        isDead = false;
        isJump = false;
        idMove = 0;
        isnani = false;
    }

    private void Awake()
    {
        reset_semua();
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        soundsystem = FindObjectOfType<Soundsystem>();
        gameSystem = FindObjectOfType<GameSystem>();
    }

    // Start is called before the first frame update
    void Start()
    {
        arah = true;
        // The repeat rate is drawn only once, from waktu_spawn_burung to waktu_spawn_burung + 10.
        // For example, 5 gives one fixed interval between 5 and 15 seconds for every later spawn.
        InvokeRepeating("Spawn_Burung", 1f, Random.Range(waktu_spawn_burung, waktu_spawn_burung+10f));
        // Spawn calls made before this fires do nothing, because Spawn_Burung checks isnani.
        Invoke("isnaniis", 5f);
    }

    /// <summary>
    /// Toggles the sprite once per blinkTime until the time is used up, then leaves it visible.
    /// </summary>
    IEnumerator DoBlinks(float duration, float blinkTime)
    {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        // With the 0.3 and 0.1 used by the hit handlers, the sprite toggles about three times, a
        // tenth of a second apart, before the last line forces it visible.
        while (duration > 0.0f)
        {
            duration -= blinkTime;

            //toggle renderer
            sprite.enabled = !sprite.enabled;

            //wait for a bit
            yield return new WaitForSeconds(blinkTime);
        }

        //make sure renderer is enabled when we exit
        sprite.enabled = true;
    }

    private void isnaniis()
    {
        isnani = true;
    }

    private void Spawn_Burung()
    {
        if (isnani)
        {
            // The bird appears 4.5 units above the player at the chosen horizontal offset.
            Vector3 posisi = new Vector3(transform.position.x + posisibatas[Random.Range(0, posisibatas.Length)], transform.position.y + 4.5f, transform.position.z);
            Instantiate(Enemy_Burung, posisi, Quaternion.identity);
        }
    }

    // Update is called once per frame
    void Update()
    {
        cek_m();
        // Key presses only set idMove and arah; Move below applies the motion every frame.
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            MoveLeft();
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            MoveRight();
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            Jump();
        }
        // Releasing an arrow stops movement, unless the other arrow is still held: then the
        // player walks that way.
        if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                MoveLeft();
            }
            else
            {
                Idle();
            }
        }
        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            if (Input.GetKey(KeyCode.RightArrow))
            {
                MoveRight();
            }
            else
            {
                Idle();
            }
        }

        // Move and Dead run every frame, whether or not a key was pressed.
        Move();
        Dead();
    }

    /// <summary>
    /// Any contact counts as landing, since there is no tag check. The idle trigger fires only when
    /// standing still, so a running landing goes straight back to the run animation through Move.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (isJump)
        {
            anim.ResetTrigger("jump");
            if (idMove == 0)
            {
                anim.SetTrigger("idle");
            }
            isJump = false;
            m_game = false;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        // Leaving any collider marks the player airborne. Run and idle are reset so a queued
        // trigger cannot override the jump animation.
        anim.SetTrigger("jump");
        anim.ResetTrigger("run");
        anim.ResetTrigger("idle");
        isJump = true;
        m_game = true;
        if (collision.gameObject.CompareTag("moving"))
        {
            // Pairs with OnCollisionEnter2D, which parents the player to a moving platform.
            transform.parent = null;
        }
        
    }

    public void MoveRight()
    {
        // MoveRight and MoveLeft only set facing and the movement code; Move does the translation.
        arah = true;
        idMove = 1;
    }

    public void MoveLeft()
    {
        arah = false;
        idMove = 2;
    }

    /// <summary>
    /// Always sets tembak. In the air it fires jump_shoot; on the ground and still it fires
    /// idle_shoot; on the ground and moving it leaves the animation to Move, which fires run_shoot.
    /// </summary>
    public void tembax()
    {
        if (!isJump)
        {
            tembak = true;
        }
        else
        {
            anim.SetTrigger("jump_shoot");
            tembak = true;
        }

        if (idMove == 0 && !isJump)
        {
            anim.SetTrigger("idle_shoot");
            tembak = true;
        }
    }

    public void cek_tmbk()
    {
        tembak = false;
        anim.ResetTrigger("jump_shoot");
    }
    
    void cek_m()
    {
        m_game = false;
    }

    /// <summary>
    /// Speed is 5 units per second scaled by frame time, so at 60 fps each frame moves about 0.083
    /// units. The sign of the x scale flips the sprite to face the direction of travel, and isDead
    /// stops all movement.
    /// </summary>
    void Move()
    {
        m_game = true;
        if (idMove == 1 && !isDead)
        {
            if (!isJump)
            {
                if (tembak)
                {
                    anim.SetTrigger("run_shoot");
                }
                else
                {
                    anim.SetTrigger("run");
                }
            }
            transform.Translate(1f * Time.deltaTime * 5f, 0f, 0f);
            transform.localScale = new Vector3(0.8f, 0.8f, transform.localScale.z);
        }
        if (idMove == 2 && !isDead)
        {
            if (!isJump)
            {
                if (tembak)
                {
                    anim.SetTrigger("run_shoot");
                }
                else
                {
                    anim.SetTrigger("run");
                }
            }
            transform.Translate(-1f * Time.deltaTime * 5f, 0f, 0f);
            transform.localScale = new Vector3(-0.8f, 0.8f, transform.localScale.z);
        }

    }

    public void Jump()
    {
        if (!isJump)
        {
            // Jumping needs ground contact and a vertical speed below 0.1, so holding up while
            // rising adds no extra force.
            if (GetComponent<Rigidbody2D>().velocity.y < 0.1)
            {
                gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 400);
            }
        }
    }

    public void Idle()
    {
        // The animation changes only on the ground, but the movement code and shooting state are
        // cleared in the air too.
        if (!isJump)
        {
            anim.ResetTrigger("jump");
            anim.ResetTrigger("run");
            anim.SetTrigger("idle");
        }
        tembak = false;
        idMove = 0;
    }

    void Dead()
    {
        // Falling below y -10 sets isDead once. After that, mati fires every frame but only when
        // no lives remain.
        if (!isDead)
        {
            if (transform.position.y < -10f)
            {
                isDead = true;
            }
        }
        else
        {
            if(Data.nyawa <= 0)
            {
                anim.SetTrigger("mati");
            }
        }
    }

    public void btn_mantau_aktif()
    {
        camerafollow.besar = true;
    }

    /// <summary>
    /// camerafollow.besar stays true while camerafollow.boss is set.
    /// </summary>
    public void btn_mantau_off()
    {
        if (!camerafollow.boss)
        {
            camerafollow.besar = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D trig)
    {
        if (trig.gameObject.CompareTag("enemy_end"))
        {
            // With more than one life, the player is moved 1 unit above the last checkpoint and
            // loses a life. On the last life the count drops to 0 without moving the player, and
            // at 0 or below nothing happens.
            if (Data.nyawa > 1)
            {
                if (save_arah)
                {
                    transform.position = new Vector3(save_x, save_y + 1f, 0f);
                }
                else
                {
                    transform.position = new Vector3(save_x, save_y + 1f, 0f);
                }
                Data.nyawa--;
                gameSystem.ceknilai();
                soundsystem.s_aw();
            }
            else if (Data.nyawa == 1)
            {
                Data.nyawa--;
                gameSystem.ceknilai();
                soundsystem.s_fails();
            }
        }

        // Unlike enemy_end, rock hits take a life whatever the count.
        if (trig.gameObject.CompareTag("batu"))
        {
            StartCoroutine(DoBlinks(0.3f, 0.1f));
            soundsystem.s_aw();
            Data.nyawa--;
            gameSystem.ceknilai();
        }

        if (trig.gameObject.CompareTag("checkpoint"))
        {
            // The respawn point is the checkpoint's position, not the player's.
            save_x = trig.transform.position.x;
            save_y = trig.transform.position.y;
            save_arah = arah;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("moving"))
        {
            // Parenting makes the platform's motion carry the player.
            transform.parent = collision.transform;
        }

        if (collision.gameObject.CompareTag("trampoline"))
        {
            // The extra 600 upward force applies only when the player's pivot is more than 0.8
            // above the trampoline's pivot.
            if(transform.position.y > collision.transform.position.y + 0.8f)
            {
                gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 600);
            }
        }

        // Any height above the boss pivot counts as a stomp. Otherwise a grounded player is pushed
        // up and away from the boss, with no push inside 0.1 of its x, and a life is lost even
        // when airborne.
        if (collision.gameObject.CompareTag("boss"))
        {
            if(transform.position.y > collision.transform.position.y)
            {
                gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 400);
                soundsystem.s_trampoline();
            }
            else
            {
                if (!isJump)
                {
                    StartCoroutine(DoBlinks(0.3f, 0.1f));
                    if (transform.position.x < collision.transform.position.x -0.1f)
                    {
                        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 200);
                        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 200);
                    }else if (transform.position.x > collision.transform.position.x + 0.1f)
                    {
                        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 200);
                        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 200);
                    }
                }

                soundsystem.s_aw();
                Data.nyawa--;
                gameSystem.ceknilai();
            }
            
        }

        // Unlike the other enemies, a turtle blinks and takes a life even on a stomp more than 0.4
        // above it.
        if (collision.gameObject.CompareTag("kura"))
        {
            StartCoroutine(DoBlinks(0.3f, 0.1f));
            if(transform.position.y > collision.transform.position.y+0.4f)
            {
                gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 400);
            }
            else
            {
                if (!isJump)
                {
                    if (transform.position.x < collision.transform.position.x -0.1f)
                    {
                        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 200);
                        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 200);
                    }else if (transform.position.x > collision.transform.position.x + 0.1f)
                    {
                        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 200);
                        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 200);
                    }
                }
            }

            soundsystem.s_aw();
            Data.nyawa--;
            gameSystem.ceknilai();
        }

        // jamur and lebah follow the boss pattern with a 0.4 stomp margin: a stomp bounces the
        // player without damage.
        if (collision.gameObject.CompareTag("jamur"))
        {
            if (transform.position.y > collision.transform.position.y + 0.4f)
            {
                gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 400);
                soundsystem.s_trampoline();
            }
            else
            {
                StartCoroutine(DoBlinks(0.3f, 0.1f));
                if (!isJump)
                {
                    if (transform.position.x < collision.transform.position.x - 0.1f)
                    {
                        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 200);
                        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 200);
                    }
                    else if (transform.position.x > collision.transform.position.x + 0.1f)
                    {
                        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 200);
                        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 200);
                    }
                }

                soundsystem.s_aw();
                Data.nyawa--;
                gameSystem.ceknilai();
            }
        }

        if (collision.gameObject.CompareTag("lebah"))
        {
            if (transform.position.y > collision.transform.position.y + 0.4f)
            {
                gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 400);
                soundsystem.s_trampoline();
            }
            else
            {
                StartCoroutine(DoBlinks(0.3f, 0.1f));
                if (!isJump)
                {
                    if (transform.position.x < collision.transform.position.x - 0.1f)
                    {
                        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 200);
                        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 200);
                    }
                    else if (transform.position.x > collision.transform.position.x + 0.1f)
                    {
                        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 200);
                        gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 200);
                    }
                }

                soundsystem.s_aw();
                Data.nyawa--;
                gameSystem.ceknilai();
            }
        }
    }

    public void spawn_nembak()
    {
        // The bullet spawns 1.176 units ahead in the facing direction and 0.135 below the player's
        // pivot.
        if (arah)
        {
            Vector3 posisi = new Vector3(transform.position.x + 1.176f, transform.position.y - 0.135f, 0f);
            Instantiate(peluru, posisi, Quaternion.identity);
            soundsystem.s_shoot();
        }
        else
        {
            Vector3 posisi = new Vector3(transform.position.x - 1.176f, transform.position.y - 0.135f, 0f);
            Instantiate(peluru, posisi, Quaternion.identity);
            soundsystem.s_shoot();
        }
    }
}
