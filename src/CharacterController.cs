using UnityEngine;

/// <summary>
/// A fighter, the player's or an AI's: it jumps on its own body and pushes the nearest other fighter.
/// </summary>
public class CharacterController : MonoBehaviour {
	public bool isAI;
	/// <summary>
	/// Seconds until the next push is allowed.
	/// </summary>
	public float pushDelay;

	[SerializeField] float jumpDelay = 0.1f;
	[SerializeField] float jumpForce = 8;
	[SerializeField] float pushForce = 10;

	Rigidbody2D body;

	void Awake()
	{
		body = GetComponent<Rigidbody2D>();
	}

	void Update()
	{
		pushDelay -= Time.deltaTime;
		if(pushDelay < 0)
			pushDelay = 0;
	}

	public void Push()
	{
		if(pushDelay > 0)
			return;

		GameObject target = GameObject.FindGameObjectsWithTag("Player").Where(x => x != gameObject).OrderBy(x => (x.transform.position - transform.position).magnitude).FirstOrDefault();
		if(target == null)
			return;

		// The other fighter is thrown straight away from this one.
		target.GetComponent<Rigidbody2D>().AddForce((target.transform.position - transform.position).normalized * pushForce, ForceMode2D.Impulse);
		pushDelay = 2;
	}

	public void DelayJump()
	{
		Invoke("Jump", jumpDelay);
	}

	void Jump()
	{
		body.AddForce(Vector3.up * jumpForce, ForceMode2D.Impulse);
	}
}
