/*
 * Picks which particle prefab a buff tag should spawn, and exposes the most recently awakened
 * instance through the static Instance so other code can call SelectParticle. For the
 * "WarningHalo" tag it also switches the AudioSource on the halo prefab by map index. It then
 * swaps in the zombie or boss halo from GameConst's current map and wave indices. Unknown tags
 * return null.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffParticles : MonoBehaviour
{
    public static BuffParticles Instance = null;

    public GameObject RecoverHPParticle;
    public GameObject WarningHaloPaticle;
    public GameObject WarningHaloPaticleZombie;
    public GameObject WarningHaloPaticleBoss;

    private AudioSource GrenadeAud; 

    void Awake()
    {
        Instance = this;

        // WarningHaloPaticle must be assigned before Awake. The AudioSource found here sits on
        // that prefab itself, so the enable flag set in SelectParticle stays on it between calls.
        GrenadeAud = WarningHaloPaticle.GetComponent<AudioSource>();
    }

    private static Dictionary<string, int> sk;

    public GameObject SelectParticle(string HitTag)
    {
        GameObject obj = null;

        switch (HitTag)
        {
            case "RecoverHP":
                obj = RecoverHPParticle;
                break;
            case "WarningHalo":
                obj = WarningHaloPaticle;
                if (GameConst.showMapIndex == 0 || GameConst.showMapIndex == 1)
                {
                    GrenadeAud.enabled = false;
                }
                else
                {
                    GrenadeAud.enabled = true;
                }

                // Example: map 5 with wave 3 returns the zombie halo, and map 5 with wave 6
                // returns the boss halo. The audio switch above still acts only on the plain halo
                // prefab.
                if (GameConst.showMapIndex == 5 && GameConst.showWaveIndex != 6)
                {
                    obj = WarningHaloPaticleZombie;
                }
                if (GameConst.showMapIndex == 5 && GameConst.showWaveIndex == 6)
                {
                    obj = WarningHaloPaticleBoss;
                }
                break;
            default:
                break;
        }

        return obj;
    }

}
