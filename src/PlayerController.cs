/*
 * Moves a player with configurable keys by writing transform.position directly. A jump is a held
 * press lasting at most jumpPressMax seconds, and a ground ray check enables it again. The player
 * can pick up, carry, drop or throw bombs and pillars. Hurt stuns the player for recoveryTime
 * seconds and drops anything carried, and PickUp takes an object out of anotherPlayer's hands.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Rebuilt from input every frame and applied to transform.position, not to the rigidbody.
    /// </summary>
    private Vector3 velocity;

    public float speed = 5f;
    public float jumpStrenght = 5f;
    public float throwStrenght = 20f;
    public float jumpPressMax = 0.2f;
    private float jumpPressTimer;
    public bool jumpReady = true;
    public bool canMove = true;

    private float recoveryTimer;
    public float recoveryTime = 2.5f;


    public float skindWidth = 0.015f;
    private Rigidbody2D RB;
    private BoxCollider2D BoxCollider;

    private bool facingRight = true; 


    public KeyCode Move_left;
    public KeyCode Move_right;
    public KeyCode Jump;
    public KeyCode Use;

    public bool doesCarry;
    private Transform carriedObject;
    private Vector2 carriedObjectSize;

    public PlayerController anotherPlayer;

    // Start is called before the first frame update
    void Start()
    {
        RB = GetComponent<Rigidbody2D>();
        BoxCollider = GetComponent<BoxCollider2D>();
        // The ground check's rays start inside this player's collider; they must not hit it.
        Physics2D.queriesStartInColliders = false;
    }

    // Update is called once per frame
    void Update()
    {
        velocity.x = 0;
        velocity.y = 0;
        if (canMove)
        {
            if (Input.GetKey(Move_left))
            {
                velocity.x = -speed;
                facingRight = false;
            }
            if (Input.GetKey(Move_right))
            {
                velocity.x = speed;
                facingRight = true;
            }

            // velocity.y was zeroed above, so holding Jump rises at jumpStrenght units per second
            // for at most jumpPressMax seconds of holding, e.g. 5 × 0.2 = 1 unit with the
            // defaults.
            if (Input.GetKey(Jump) && jumpReady && jumpPressTimer < jumpPressMax)
            {
                velocity.y += jumpStrenght;
                jumpPressTimer += Time.deltaTime;
            }
            // Releasing the key resets the hold time and blocks jumping until the ground check
            // sets jumpReady again. Holding the key through a landing gives no new jump, because
            // the hold time stays used up.
            if (Input.GetKeyUp(Jump))
            {
                jumpPressTimer = 0;
                jumpReady = false;
            }

            if (Input.GetKeyDown(Use))
            {
                UseKeyUsed();
            }
        }else
        {
            recoveryTimer += Time.deltaTime;
            GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 150);
        }
        // This check sits outside the canMove branch. After a stun, recoveryTimer stays above
        // recoveryTime until the next Hurt zeroes it.
        if (recoveryTimer > recoveryTime)
        {
            canMove = true;

            GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }
        if (CheckVerticalCollision())
        {
            jumpReady = true;
        }
        transform.position += velocity * Time.deltaTime;
        if(doesCarry)
        if(carriedObject != null)
        {
            // Holds the object above the head: e.g. an object 1 unit tall sits 1.15 units above
            // the player's pivot.
            carriedObject.transform.position = new Vector2(transform.position.x, transform.position.y + carriedObjectSize.y+ 0.15f);
        }
    }

    /// <summary>
    /// Casts five downward rays of length skindWidth from just inside the collider's bottom edge,
    /// spaced width/5 apart starting at the left edge. For width 1 they start at offsets 0, 0.2,
    /// 0.4, 0.6 and 0.8. Any hit means the player stands on something.
    /// </summary>
    bool CheckVerticalCollision()
    {
        Bounds bounds = BoxCollider.bounds;
        float rayGap = bounds.size.x / 5;
        for (int i = 0; i < 5; i++)
        {
            Vector2 rayOrigin = new Vector2(bounds.min.x + rayGap * i, bounds.min.y + skindWidth);
            var raycast = Physics2D.Raycast(rayOrigin, -Vector2.up, skindWidth);
            if (raycast)
            {
                if (raycast.distance <= skindWidth)
                {
                    return true;
                }
            }
           
        }

        return false;
    }
    /// <summary>
    /// Stuns the player for recoveryTime seconds. A carried bomb is dropped, which arms it.
    /// </summary>
    public void Hurt()
    {
        canMove = false;
        recoveryTimer = 0;
        if(carriedObject != null)
        {
            Drop(carriedObject);
        }
    }
    public void UseKeyUsed()
    {
        if (doesCarry)
        {
            if(carriedObject != null)
            {
                if (carriedObject.GetComponent<BombScript>())
                {
                    Throw(carriedObject);
                    return;
                }
                if (carriedObject.GetComponent<Pillar>())
                {
                    Drop(carriedObject);
                    return;
                }
            }
            else
            {
                doesCarry = false;
            }
        }
        else
        {
            // Every bomb or pillar within 0.85 is picked up in turn, so the last one found ends up
            // carried.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, 0.85f);
            foreach (Collider2D coll in colliders)
            {
                
                if (coll.transform.GetComponent<BombScript>())
                {
                    PickUp(coll.transform);
                }

                if (coll.transform.GetComponent<Pillar>())
                {
                    PickUp(coll.transform);
                }
            }
        }
    }
    public void PickUp(Transform Object)
    {
        if(anotherPlayer.carriedObject == Object)
        {
            anotherPlayer.doesCarry = false;
            anotherPlayer.carriedObject = null;
        }

        doesCarry = true;
        carriedObject = Object;
        // The size comes from the collider. A BoxCollider2D wins over a CircleCollider2D, and with
        // neither the previous object's size stays.
        if (carriedObject.GetComponent<CircleCollider2D>())
        {
            carriedObjectSize = carriedObject.GetComponent<CircleCollider2D>().bounds.size;
        }
        if (carriedObject.GetComponent<BoxCollider2D>())
        {
            carriedObjectSize = carriedObject.GetComponent<BoxCollider2D>().bounds.size;
        }

    }
    public void Throw(Transform Object)
    {
        doesCarry = false;
        // The impulse is (±0.5, 0.5) × throwStrenght, e.g. (10, 10) with the default 20, aimed up
        // at 45° in the facing direction.
        Vector2 throwDir = new Vector2(0.5f, 0.5f);
        if (!facingRight)
        {
            throwDir.x *= -1;
        }
        if (Object.GetComponent<BombScript>())
        {
            Object.GetComponent<BombScript>().active = true;
            Object.GetComponent<BombScript>().timer = 0;
        }
        Object.GetComponent<Rigidbody2D>().AddForce( throwDir * throwStrenght, ForceMode2D.Impulse);
        carriedObject = null;
    }
    public void Drop(Transform Object)
    {
        // Releases the object without any force, but arms a bomb just as a throw does.
        doesCarry = false;
        if (Object.GetComponent<BombScript>())
        {
            Object.GetComponent<BombScript>().active = true;
            Object.GetComponent<BombScript>().timer = 0;
        }
        carriedObject = null;
    }
}
