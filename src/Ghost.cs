/*
 * Draws an afterimage trail. While IsEnable is set, every material under this object uses
 * curShader, and each frame the shader gets four offsets from the current position back to the
 * positions of the last four frames. Turning IsEnable off puts the original shaders back once, and
 * turning it on again reapplies curShader. Materials and their original shaders are collected only
 * on the first enabled frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ghost : MonoBehaviour
{
    public bool IsEnable;
    public Shader curShader;

    private bool IsChangedShade = false;

    private bool IsInit = false;
    private List<Vector3> offsets = new List<Vector3>();

    List<Shader> sds = new List<Shader>();

    List<Material> mats = new List<Material>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (IsEnable)
        {
            if (IsInit == false)
            {
                // Seeds the history with four copies of the current position, so the first offsets
                // are zero and indexes 0 to 3 always exist.
                offsets.Add(transform.position);
                offsets.Add(transform.position);
                offsets.Add(transform.position);
                offsets.Add(transform.position);

                var skinMatRendererAry = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
                foreach (var skinMatRenderer in skinMatRendererAry)
                {
                    // Renderer.material returns a per-renderer instance, so the shader swaps
                    // affect only this object.
                    mats.Add(skinMatRenderer.material);
                }

                var matRendererAry = gameObject.GetComponentsInChildren<MeshRenderer>();
                foreach (var matRenderer in matRendererAry)
                {
                    mats.Add(matRenderer.material);
                }

                foreach (var mat in mats)
                {
                    // sds is filled in the same order as mats; the restore loop below relies on
                    // this to pair each material with its own shader.
                    sds.Add(mat.shader);
                    mat.shader = curShader;
                }

                IsInit = true;
            }

            if (IsChangedShade == true)
            {
                foreach (var mat in mats)
                {
                    mat.shader = curShader;
                }
                IsChangedShade = false;
            }

            foreach (var mat in mats)
            {
                // offsets[3] is last frame's position and offsets[0] the oldest. Example: moving
                // +1 on x each frame gives _Offset0 = -1 and _Offset3 = -4 on x.
                mat.SetVector("_Offset0", (offsets[3] - transform.position));
                mat.SetVector("_Offset1", (offsets[2] - transform.position));
                mat.SetVector("_Offset2", (offsets[1] - transform.position));
                mat.SetVector("_Offset3", (offsets[0] - transform.position));
            }

            // Appending the new position and dropping the oldest keeps the history at exactly four
            // entries.
            offsets.Add(transform.position);
            offsets.RemoveAt(0);
        }
        else
        {
            // IsChangedShade makes the restore run once per disable. If the object is disabled
            // before it was ever enabled, mats is empty and the loop does nothing.
            if (IsChangedShade == false)
            {
                int m = 0;
                foreach (var mat in mats)
                {
                    mat.shader = sds[m];
                    m++;
                }
                IsChangedShade = true;
            }
        }

    }
}
