using UnityEngine;

/// <summary>
/// An enemy bullet: flies to playerPos and is gone once it gets there.
/// </summary>
public class EnemyBulletController : MonoBehaviour
{
    public Vector3 playerPos;
    public float speed = 30f;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, playerPos, speed * Time.deltaTime);
        if (transform.position == playerPos)
        {
            Destroy(gameObject);
        }
    }
}
