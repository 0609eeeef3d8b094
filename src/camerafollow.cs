using UnityEngine;

/// <summary>
/// Follows the player, and shows a wider view while besar is set.
/// </summary>
public class camerafollow : MonoBehaviour
{
    public static bool besar;
    public static bool boss;
    public Transform player;
    public float ukuran_normal = 5f;
    public float ukuran_besar = 8f;
    private Camera cam;

    void Start()
    {
        cam = GetComponent<Camera>();
    }

    void LateUpdate()
    {
        transform.position = new Vector3(player.position.x, player.position.y, transform.position.z);
        cam.orthographicSize = besar ? ukuran_besar : ukuran_normal;
    }
}
