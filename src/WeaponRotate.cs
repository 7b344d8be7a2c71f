using UnityEngine;

public class WeaponRotate : MonoBehaviour
{
    float du = 0;
    bool isRotate = true;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isRotate)
            du += 0.5f;
        // The model turns 0.5 degrees per frame, so its speed depends on the frame rate. du keeps
        // growing without wrapping.
        transform.rotation = Quaternion.AngleAxis(du, Vector3.up);
    }

    /// <summary>
    /// NGUI press callback: the model stops while held and resumes on release.
    /// </summary>
    private void OnPress(bool isPress)
    {
        if (isPress)
        {
            isRotate = false;
        }
        else
        {
            isRotate = true;
        }
    }
}
