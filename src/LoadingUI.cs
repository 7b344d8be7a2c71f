/*
 * Sets up the loading screen in Awake. Outside PvP it hides the player and enemy figures and, when
 * coming from the UI, picks the background named by Loading.roll. In PvP it adds the character
 * prefab as a child, uses background 3, clears the title and shows both figures.
 */
using UnityEngine;

public class LoadingUI : MonoBehaviour
{
    UITexture loadingBG;
    UILabel ti;

    GameObject enemy;
    GameObject player;
    void Awake()
    {
        loadingBG = transform.Find("loadingBg").GetComponent<UITexture>();
        ti = transform.Find("TI").GetComponent<UILabel>();
        player = transform.Find("Player").gameObject;
        enemy = transform.Find("Enemy").gameObject;
        ti.text = Loading.titx;
        if (!GameConst.IsPvP)
        {
            if (GameConst.FromUI)
            {
                // The texture name is "bg_Loading" followed by the roll number, so roll 2 loads
                // bg_Loading2 from Resources.
                loadingBG.mainTexture = (Texture2D)Resources.Load("bg_Loading" + Loading.roll.ToString());
            }

            player.SetActive(false);
            enemy.SetActive(false);
        }
        else
        {
            NGUITools.AddChild(gameObject, Resources.Load("PVP/Character/Character") as GameObject);
            loadingBG.mainTexture = (Texture2D)Resources.Load("bg_Loading" + 3);
            ti.text = string.Empty;
            player.SetActive(true);
            enemy.SetActive(true);
        }

    }
    /// <summary>
    /// Static, so eight flags are shared across every instance and scene. OnEnable sets them all back
    /// to false.
    /// </summary>
    public static bool[] IsSmash = new bool[8];
    void OnEnable()//初始化
    {
        for (int i = 0; i < 8; i++)
        {
            IsSmash[i] = false;
        }
    }
}
