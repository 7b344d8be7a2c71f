/*
 * Flashes hit-direction indicators: ShowDir or ShowAllDir set an expiry one second ahead, and
 * Update keeps each of the eight entries of dirs active until its expiry passes.
 */
using UnityEngine;
using System.Collections.Generic;

public class HurtDirUI : MonoBehaviour
{
    public List<Transform> dirs;


    /// <summary>
    /// Expiry times per direction; dirs must hold at least eight entries and dir must be 0 to 7.
    /// </summary>
    float[] timers = new float[8];

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        GameObject obj = null;
        for (int i = 0; i < timers.Length; i++)
        {
            obj = dirs[i].gameObject;

            if (Time.time > timers[i])
            {
                if (obj.activeSelf)
                {
                    obj.SetActive(false);
                }
            }
            else
            {
                if (!obj.activeSelf)
                {
                    obj.SetActive(true);
                }
            }
        }
    }

    public void ShowDir(int dir)
    {
        timers[dir] = Time.time + 1f;
    }

    public void ShowAllDir()
    {
        for (int i = 0, max = timers.Length; i < max; i++)
        {
            timers[i] = Time.time + 1f;
        }
    }
}
