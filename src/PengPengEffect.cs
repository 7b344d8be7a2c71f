using UnityEngine;

/// <summary>
/// Spawns EffectPrefab at its own prefab transform whenever something enters the trigger.
/// </summary>
public class PengPengEffect : MonoBehaviour
{
    public GameObject EffectPrefab;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (EffectPrefab != null)
        {
            GameObject.Instantiate(EffectPrefab);
        }

    }
}
