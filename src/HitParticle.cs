/*
 * Singleton that maps a hit surface tag to the impact particle prefab to spawn; Awake sets
 * Instance.
 */
using UnityEngine;

public class HitParticle : MonoBehaviour {

    public static HitParticle Instance;
    public GameObject MetalParticle;
    public GameObject BodyParticle;
    public GameObject WaterParticle;
    public GameObject ConcreteParticle;
    public GameObject BoxParticle;
    public GameObject WoodParticle;

    void Awake() {
        Instance = this;
    }

    public GameObject SelectHitParticle(string HitTag) {
        GameObject particle = null;
        // Some tags share prefabs: Body and Enemy give BodyParticle, Water and Wet WaterParticle,
        // Box and Carpet BoxParticle. Any other tag, null included, returns null, so callers must
        // check.
        switch (HitTag) {
            case "Concrete":
                particle = ConcreteParticle;
                break;
            case "Body":
                particle = BodyParticle;
                break;
            case "Enemy":
                particle = BodyParticle;
                break;
            case "Water":
                particle = WaterParticle;
                break;
            case "Box":
                particle = BoxParticle;
                break;
            case "Carpet":
                particle = BoxParticle;
                break;
            case "Metal":
                particle = MetalParticle;
                break;
            case "Wet":
                particle = WaterParticle;
                break;
            case "Wood":
                particle = WoodParticle;
                break;
        }
        return particle;
    }
}
