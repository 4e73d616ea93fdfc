/*
 * After a quarter second of play, checks each frame whether this radio reaches an object named
 * Satellite, either directly or through a chain of Pillar objects tagged connection. It tells
 * WorldController to open or close its transmission and draws a line through the transforms it
 * found. TryConnection rebuilds contactedBroadcasters and calls CheckBroadcaster for each pillar
 * in it, and CheckBroadcaster appends that pillar's own contacts to the same list.
 */
using System.Collections.Generic;
using UnityEngine;
public class Broadcaster : MonoBehaviour
{
    private float timer;

    public bool connectionPaired;
    public WorldController WC;
    public float broadcastRadius = 3;
    private List<broadcastReceiver> Receivers = new List<broadcastReceiver>();
    float broadcastTimer = 0.25f;

    public List<Transform> contactedBroadcasters = new List<Transform>();

    // Start is called before the first frame update
    void Start()
    {
        GetComponentInChildren<SpriteRenderer>().size = new Vector2(broadcastRadius, broadcastRadius);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // timer is never reset, so once it passes broadcastTimer the check repeats on every frame.
        if(timer > broadcastTimer)
        {
            connectionPaired = TryConnection(transform, broadcastRadius);
            if (connectionPaired)
            {
                WC.OpenTransmission(transform);

                // The line starts at this radio and visits the contacts in the order they were
                // found, not along the path to the satellite.
                List<Vector3> positions = new List<Vector3>();
                positions.Add(transform.position);
                foreach(Transform _contacted in contactedBroadcasters)
                {
                    positions.Add(_contacted.transform.position);
                }

                GetComponent<LineRenderer>().positionCount = positions.Count;
                GetComponent<LineRenderer>().SetPositions(positions.ToArray());
            }
            else
            {
                WC.CloseTransmission(transform);
                GetComponent<LineRenderer>().positionCount = 0;
            }

        }
    }

    public bool TryConnection(Transform broadcaster, float broadcastRadius)
    {
        // тут кожного разу йде оновлення списку підключень
        contactedBroadcasters = new List<Transform>();
        Collider2D[] colliders = Physics2D.OverlapCircleAll(broadcaster.position, broadcastRadius);

        foreach (Collider2D coll in colliders)
        {
            // Any collider tagged connection counts, including the other radio, but only pillars
            // are searched further.
            if (coll.transform.tag == "connection" && coll.transform != transform)
            {
                if (!contactedBroadcasters.Contains(coll.transform))
                {
                    contactedBroadcasters.Add(coll.transform);
                }
            }
        }


        // Count is read again on each pass, so pillars that CheckBroadcaster appends are also
        // searched, which reaches chains of any length. The Contains checks keep each transform in
        // the list once, so the loop ends.
        for (int i = 0; i < contactedBroadcasters.Count; i++)
        {
            // The satellite is matched by object name, so it must be named exactly Satellite.
            if (contactedBroadcasters[i].name == "Satellite")
            {
                Debug.Log("Satellite found");
                return true;
            }

            if (contactedBroadcasters[i].GetComponent<Pillar>())
            {
                if (CheckBroadcaster(contactedBroadcasters[i], contactedBroadcasters[i].GetComponent<Pillar>().broadcastRadius))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true as soon as the given pillar's circle holds the satellite. Otherwise it only
    /// grows the shared list.
    /// </summary>
    public bool CheckBroadcaster(Transform broadcaster, float broadcastRadius)
    {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(broadcaster.position, broadcastRadius);
        foreach (Collider2D coll in colliders)
        {
            if (coll.transform.tag == "connection" && coll.transform != transform)
            {
                if (coll.transform.name == "Satellite")
                {
                    contactedBroadcasters.Add(coll.transform);
                    return true;
                }
                if (!contactedBroadcasters.Contains(coll.transform))
                {
                    contactedBroadcasters.Add(coll.transform);
                }
            }
        }
        return false;
    }
    public class broadcastReceiver
    {
        public Transform transform;
        public float distance;
    }
}
