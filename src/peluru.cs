using UnityEngine;

/// <summary>
/// The bullet: flies the way the player faced when it was fired, and goes when it hits something
/// or its lifetime is over.
/// </summary>
public class peluru : MonoBehaviour
{
    public float speed;
    public float lifetime;
    private float arah;

    void Start()
    {
        arah = playercontrol.arah ? 1f : -1f;
        transform.localScale = new Vector3(arah * System.Math.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        Invoke("hilang", lifetime);
    }

    void Update()
    {
        transform.Translate(arah * speed * Time.deltaTime, 0f, 0f);
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        hilang();
    }

    private void hilang()
    {
        Destroy(gameObject);
    }
}
