/*
 * Each method plays its own clip field once on the shared audioSource through PlayOneShot; the
 * source and every clip must be set before the first call, which Level does by reflection.
 */
using UnityEngine;

/// <summary>
/// Plays each of the game's sounds once on its AudioSource.
/// </summary>
public class Soundsystem : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip musuh_mati, buah, aw, fails, trampoline, shoot, batu_note;

    public void s_musuh_mati() { audioSource.PlayOneShot(musuh_mati); }
    public void s_buah() { audioSource.PlayOneShot(buah); }
    public void s_aw() { audioSource.PlayOneShot(aw); }
    public void s_fails() { audioSource.PlayOneShot(fails); }
    public void s_trampoline() { audioSource.PlayOneShot(trampoline); }
    public void s_shoot() { audioSource.PlayOneShot(shoot); }
    public void s_batu_note() { audioSource.PlayOneShot(batu_note); }
}
