/*
 * Caps a sprite segment with two round end pieces. Awake instantiates the Rounded_Part resource
 * twice, places the copies above and below the centre, tints them with the sprite colour, parents
 * them to this object and stops them colliding with its own collider. The two flags can disable
 * each cap's circle collider.
 */
using UnityEngine;
using UnityEngine.UI;
 
 
 
[RequireComponent(typeof(SpriteRenderer))]
public class PartRounder : MonoBehaviour
{
    internal GameObject upper;
    internal GameObject lower;
    internal SpriteRenderer upperSprite;
    internal SpriteRenderer lowerSprite;
    public bool upperCollision = true;
    public bool lowerCollision = true;
 
    void Awake()
    {
        // Rotation is zeroed while the caps are placed, so the up offsets follow the unrotated
        // axis; after it is restored, the parented caps turn with the segment and sit at its ends.
        Vector3 defaultEulerAngles = transform.eulerAngles;
 
        transform.eulerAngles = Vector3.zero;
 
        Color color = GetComponent<SpriteRenderer>().color;
 
        upper = (GameObject)Instantiate(Resources.Load("Rounded_Part"));
        // Caps are scaled evenly by the segment's x scale, so they stay round and as wide as the
        // segment, whatever its length.
        upper.transform.localScale = new Vector3(transform.localScale.x, transform.localScale.x, transform.localScale.x);
        // The offset is a quarter of the y scale, so a y scale of 2 puts the cap 0.5 units above
        // centre.
        upper.transform.position = transform.position + Vector3.up * (transform.localScale.y / 4);
        upper.transform.SetParent(transform);
        upperSprite = upper.GetComponent<SpriteRenderer>();
        upperSprite.color = color;
        
        Physics2D.IgnoreCollision(upper.GetComponent<Collider2D>(), GetComponent<Collider2D>());
        // The flags are read only here, so they must be set before Awake; later changes have no
        // effect.
        if (upperCollision == false)
        {
            upper.GetComponent<CircleCollider2D>().enabled = false;
        }
 
        lower = (GameObject)Instantiate(Resources.Load("Rounded_Part"));
        lower.transform.localScale = new Vector3(transform.localScale.x, transform.localScale.x, transform.localScale.x);
        lower.transform.position = transform.position - Vector3.up * (transform.localScale.y / 4);
        lower.transform.SetParent(transform);
        lowerSprite = lower.GetComponent<SpriteRenderer>();
        lowerSprite.color = color;
 
        Physics2D.IgnoreCollision(lower.GetComponent<Collider2D>(), GetComponent<Collider2D>());
        if (lowerCollision == false)
        {
            lower.GetComponent<CircleCollider2D>().enabled = false;
        }
 
        transform.eulerAngles = defaultEulerAngles;
    }
}
