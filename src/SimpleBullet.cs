using UnityEngine;

/// <summary>
/// The visible tracer of an enemy shot: flies straight ahead at speed until it has covered dist, then
/// goes back to its pool (or is destroyed). The damage itself is dealt by the shooter's tree.
/// </summary>
public class SimpleBullet : MonoBehaviour
{
	public float dist = 100f;
	public float speed = 200f;

	private float travelled;

	void OnEnable()
	{
		travelled = 0f;
	}

	void Update()
	{
		float step = speed * Time.deltaTime;
		transform.position += transform.forward * step;
		travelled += step;
		if (travelled >= dist)
		{
			Spawner.Destroy(gameObject, true);
		}
	}
}
