using UnityEngine;

/// <summary>
/// Holds camera references; it has no behaviour of its own.
/// </summary>
public class GameCamera : MonoBehaviour
{

    public GameObject BumpLayer;
    public Camera CameraBase;

    public GameObject Target;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
