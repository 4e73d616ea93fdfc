/*
 * Arms once thrown or dropped and explodes on the first collision after a quarter second, hurting
 * players, removing destroyable objects and pushing rigidbodies within radius 2 before destroying
 * itself. PlayerController sets active and zeroes timer, and Update then counts timer up while
 * armed.
 */
using UnityEngine;
public class BombScript : MonoBehaviour
{
    public bool active;
    public float timer;
    private float timeToExplode = 0.25f;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Collisions during the first 0.25 s after arming are ignored.
        if (active)
        if (timer > timeToExplode)
        {
            Explode();
        }
    }

    private void Explode()
    {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, 2);
        foreach (Collider2D coll in colliders)
        {
            if (coll.transform == transform)
                continue;

            if (coll.tag == "player")
            {
                coll.GetComponent<PlayerController>().Hurt();
            }
            if (coll.tag == "destroyable")
            {
                Destroy(coll.gameObject);
            }

            if (coll.GetComponent<Rigidbody2D>())
            {
                // Impulse of 10 pointing from the bomb's centre towards each object's centre.
                coll.GetComponent<Rigidbody2D>().AddForce((coll.transform.position - transform.position).normalized * 10, ForceMode2D.Impulse);
            }
        }
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if(active)
        if(timer <= timeToExplode)
        {
            timer += Time.deltaTime;
        }
    }
}
