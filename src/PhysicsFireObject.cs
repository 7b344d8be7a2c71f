/*
 * Projectile that explodes on collision through ExplosionObj's impact reaction, filtered by a
 * layer mask, and can shake the camera when it does. Awake raises DamageRange to 3 for two map and
 * wave combinations.
 */
using UnityEngine;

public class PhysicsFireObject : ExplosionObj {
    public LayerMask CollisionLayer;
    public bool WithEarthquake;
    public bool ExplodeImmediately = true;
    void Awake() {
        if (GameConst.showMapIndex == 1 && GameConst.showWaveIndex == 6) {
            DamageRange = 3.0F;
        } else if (GameConst.showMapIndex == 2 && GameConst.showWaveIndex == 1) {
            DamageRange = 3.0F;
        }
    }

    void OnCollisionEnter(Collision collision) {
        // Same-layer hits are ignored, as are hits once auto-explode or an impact is already under
        // way.
        if (collision.gameObject.layer == gameObject.layer) return;
        if (AutoExplode || impactStarted) return;
        // With immediate explosion off, any other-layer hit starts the timer, whatever
        // CollisionLayer holds.
        if (!ExplodeImmediately) {
            startTimer();
        } else {
            if (!impactStarted) {
                int objLayer = collision.collider.gameObject.layer;
                // Layer 8 gives bit 256, so the hit counts only when that bit is set in the mask.
                if ((CollisionLayer.value & (1 << objLayer)) == (1 << objLayer)) {
                    impactStarted = true;
                    impactReaction();
                }
            }
        }
    }

    public override void impactReaction() {
        base.impactReaction();
        if (WithEarthquake) {
            vp_FPCamera2 cameraCtrl = GameSystem.instance.CurrentCamera.CameraBase.GetComponent<vp_FPCamera2>();
            // Shake strength is passed as 0.5 on each axis.
            cameraCtrl.Player.CameraEarthQuake.TryStart(new Vector3(0.5F, 0.5F, 0.5F));
        }
    }
}
