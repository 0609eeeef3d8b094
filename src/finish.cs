/*
 * When the player touches it, sets the win flag, plays a sound, spawns Spawn_Apass at the start
 * position and asks GameSystem to re-check.
 */
using UnityEngine;

public class finish : MonoBehaviour
{
    GameSystem gameSystem;
    Soundsystem soundsystem;
    public GameObject Spawn_Apass;
    Vector3 pos;
    void Start()
    {
        pos = transform.position;
        soundsystem = FindObjectOfType<Soundsystem>();
        gameSystem = FindObjectOfType<GameSystem>();
    }

    private void OnTriggerEnter2D(Collider2D trig)
    {
        if (trig.gameObject.CompareTag("Player"))
        {
            Data.winner = true;
            // Destroy is deferred to the end of the frame, so the lines after it still run.
            Destroy(gameObject);
            soundsystem.s_buah();
            Instantiate(Spawn_Apass, pos, Quaternion.identity);
            gameSystem.ceknilai();
        }
    }
}
