/*
 * Gives the object's animation a random playback speed between 0.4 and 1.
 */
using UnityEngine;

public class Event_Muter : MonoBehaviour
{
    Animator anim;
    void Start()
    {
        anim = GetComponent<Animator>();
        anim.speed = Random.Range(0.4f, 1f);
    }

   
    void Update()
    {
        
    }
}
