/*
 * Shows a tutorial popup. Start copies the tutorial's text into the UI Text, and the animator's
 * start and end triggers fire as a Player-tagged collider enters and leaves the trigger area.
 */
using UnityEngine;
using UnityEngine.UI;

public class popup_system : MonoBehaviour
{
    public tutorial Tutorial;
    public Text Tulisan;
    private Animator anim;
    private bool akhir;
    private Soundsystem soundsystem;
    // Start is called before the first frame update
    void Start()
    {
        soundsystem = FindObjectOfType<Soundsystem>();
        anim = GetComponent<Animator>();
        Tulisan.text = Tutorial.Tulisan;
    }

    private void OnTriggerEnter2D(Collider2D trig)
    {
        if (trig.gameObject.CompareTag("Player"))
        {
            anim.SetTrigger("start");
        }
    }

    private void OnTriggerExit2D(Collider2D trig)
    {
        if (trig.gameObject.CompareTag("Player"))
        {
            anim.SetTrigger("end");
        }
    }

    /// <summary>
    /// Returns the animator to the kosong state and clears both triggers so a stale one cannot
    /// replay it.
    /// </summary>
    private void reset()
    {
        anim.Play("kosong");
        anim.ResetTrigger("end");
        anim.ResetTrigger("start");
    }

    private void Play()
    {
        soundsystem.s_batu_note();
    }
}
