using UnityEngine;

/// <summary>
/// Relay whose broadcastRadius Broadcaster uses to chain a link onward.
/// </summary>
public class Pillar : MonoBehaviour
{
    public float broadcastRadius;

    // Start is called before the first frame update
    void Start()
    {
        GetComponentInChildren<SpriteRenderer>().size = new Vector2(broadcastRadius, broadcastRadius);
    }
}
