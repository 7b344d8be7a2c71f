using UnityEngine;
using UnityEngine.UI;
using LoaderLib;
using LoaderLib.Datas;

public class DialguaManger : MonoBehaviour
{
    public static System.Action OnCreate;
    public static bool OnDialgua = false;
    private UILabel dialguatext;
    private UILabel dialguaname;
    private UISprite dialguasprite;
    private Dialgua dial;
    /// <summary>
    /// ci is the 1-based number of the line currently shown.
    /// </summary>
    private int ci = 1;
    private BoxCollider thiscol;
    // Use this for initialization
    void Start()
    {
        // Pausing and disabling touch here are undone on close (OnDestory).
        UIControl.instance.OnPaused(true);
        EasyTouchManager.IsEnable = false;
        dialguatext = transform.Find("Text").GetComponent<UILabel>();
        dialguaname = transform.Find("Name").GetComponent<UILabel>();
        dialguasprite = transform.Find("Ren").GetComponent<UISprite>();
        thiscol = transform.gameObject.GetComponent<BoxCollider>();
        Hash<Dialgua> hash = Hash<Dialgua>.LoadFromCache("sniper_plot");
        dial = hash.GetDataByID(ButtonClick.Level_G) as Dialgua;
        // Double quotes are stripped from the table text before display.
        dialguatext.text = dial.Text_1.Replace("\"", string.Empty);
        dialguaname.text = dial.Name_1.Replace("\"", string.Empty);
        // Speaker type 2 shows the fixed portrait "pic_figure3". Any other type shows the player's
        // name and a portrait chosen by SaveLoad.sex.
        if (dial.Tpe_1 == 2)
        {
            dialguasprite.spriteName = "pic_figure" + (dial.Tpe_1 + 1).ToString();
        }
        else
        {
            dialguaname.text = SaveLoad.roleName;
            dialguasprite.spriteName = "pic_figure" + SaveLoad.sex.ToString();
        }
        EventDelegate demo = new EventDelegate(this, "OnDestory2");
        GameConst.IsPauseGuide.Add(demo);
        if(OnCreate != null)
        {
            OnCreate();
            // The callback is cleared after one call, so it fires only for the first dialogue
            // created after it is set.
            OnCreate = null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Once the extra hint has pushed ci past Fmax, further clicks do nothing, so the hint
            // stays until OnDestory2 removes it.
            if (ci > dial.Fmax)
            {
                return;
            }
            // Clicking on the last line closes the dialogue instead of advancing. A dialogue with
            // Fmax 1 closes on the first click.
            if (ci == dial.Fmax)
            {
                OnDestory();
                return;
            }
            ci++;
            switch (ci)
            {
                case 2:
                    dialguatext.text = dial.Text_2.Replace("\"", string.Empty);
                    dialguaname.text = dial.Name_2.Replace("\"", string.Empty);
                    if (dial.Tpe_2 == 2)
                    {
                        dialguasprite.spriteName = "pic_figure" + (dial.Tpe_2 + 1).ToString();
                    }
                    else
                    {
                        dialguaname.text = SaveLoad.roleName;
                        dialguasprite.spriteName = "pic_figure" + SaveLoad.sex.ToString();
                    }
                    break;
                case 3:
                    dialguatext.text = dial.Text_3.Replace("\"", string.Empty);
                    dialguaname.text = dial.Name_3.Replace("\"", string.Empty);
                    if (dial.Tpe_3 == 2)
                    {
                        dialguasprite.spriteName = "pic_figure" + (dial.Tpe_3 + 1).ToString();
                    }
                    else
                    {
                        dialguaname.text = SaveLoad.roleName;
                        dialguasprite.spriteName = "pic_figure" + SaveLoad.sex.ToString();
                    }
                    break;
                case 4:
                    dialguatext.text = dial.Text_4.Replace("\"", string.Empty);
                    dialguaname.text = dial.Name_4.Replace("\"", string.Empty);
                    if (dial.Tpe_4 == 2)
                    {
                        dialguasprite.spriteName = "pic_figure" + (dial.Tpe_4 + 1).ToString();
                    }
                    else
                    {
                        dialguaname.text = SaveLoad.roleName;
                        dialguasprite.spriteName = "pic_figure" + SaveLoad.sex.ToString();
                    }
                    break;
                case 5:
                    dialguatext.text = dial.Text_5.Replace("\"", string.Empty);
                    dialguaname.text = dial.Name_5.Replace("\"", string.Empty);
                    if (dial.Tpe_5 == 2)
                    {
                        dialguasprite.spriteName = "pic_figure" + (dial.Tpe_5 + 1).ToString();
                    }
                    else
                    {
                        dialguaname.text = SaveLoad.roleName;
                        dialguasprite.spriteName = "pic_figure" + SaveLoad.sex.ToString();
                    }
                    break;
            }

        }
    }
    private void OnDestory()
    {
        UIControl.instance.OnPaused(false);
        EasyTouchManager.IsEnable = true;
        // On map 1, wave 2 the dialogue stays on screen as a pause-button hint. Its collider is
        // enlarged, and ci is raised above Fmax so Update ignores further clicks.
        if (GameConst.showMapIndex == 1 && GameConst.showWaveIndex == 2)
        {
            dialguaname.text = "美女教官";
            dialguatext.text = "点击这里可以暂停游戏，调整武器瞄准灵敏度！";
            dialguasprite.spriteName = "pic_figure3";
            ci++;
            thiscol.size = new Vector3(700, 480, 0);
            thiscol.center = new Vector3(40, 0, 0);
        }
        else
        {
            // OnDialgua is set only on this path, where the dialogue really closes.
            OnDialgua = true;
            Destroy(this.gameObject);
        }        
    }
    private void OnDestory2()
    {
        Destroy(this.gameObject);
    }
}
