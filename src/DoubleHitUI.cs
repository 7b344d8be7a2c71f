/*
 * Shows a combo-hit counter driven by a behavior tree. The DoubleHitShow and DoubleHitHide events
 * slide the panel in and out. While the panel is shown, Update polls the global DoubleHitCount
 * variable and, whenever the value changes, refreshes the label, pulses its scale and plays a
 * count sound. It also keeps SaveLoad.LSSL at the highest count seen, and on hide it counts a
 * streak and carries that best into DCEventManger.StreakpeopleS.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class DoubleHitUI : MonoBehaviour {
	private UILabel Label;
	private BehaviorTree m_tree;
	TweenPosition tween;
	private bool IsDoubleHitShow = false;
	private int HitCurrent = 0;
	public AudioClip[] HitCountSound;
	private int LastHitCount = 0;
	int RepeatCount = 0;
	GkInv inv;
    bool shu = false;

	void Start () 
	{
        GkXin.inventoryGkDict.TryGetValue(ButtonClick.Level_G, out inv);
		Label = transform.FindChild("Label").GetComponent<UILabel>();

		m_tree = GetComponent<BehaviorTree>();
		m_tree.RegisterEvent("DoubleHitShow", OnDoubleHitShow);
		m_tree.RegisterEvent("DoubleHitHide", OnDoubleHitHide);
	}
	
	void OnDoubleHitShow()
	{
		// Resetting LastHitCount to 0 makes the next Update treat any nonzero current count as
		// new.
		ResetUI();
		tween = TweenPosition.Begin (gameObject, 0.2f, new Vector3 (-260, 69f, 0));
		IsDoubleHitShow = true;
	}
	
	void OnDoubleHitHide()
	{
        DCEventManger.StreaknumberS += 1;
     
            if(SaveLoad.LSSL > DCEventManger.StreakpeopleS)
            {
                DCEventManger.StreakpeopleS = SaveLoad.LSSL;
            }
      


        tween = TweenPosition.Begin (gameObject, 0.5f, new Vector3 (-520, 69f, 0));
		IsDoubleHitShow = false;
	}
	
	void ResetUI()
	{
		HitCurrent = 0;
		LastHitCount = 0;
		RepeatCount = 5;
		this.transform.position = new Vector3 (-520, 69f, 0);
	}

	
	void Update () 
	{	
		if (IsDoubleHitShow)
		{
			int Count = (int)GlobalVariables.Instance.GetVariable ("DoubleHitCount").GetValue ();
			
			if (LastHitCount != Count)
			{
				LastHitCount = Count;

                if (Label)
                {
                    Label.text = Count.ToString();
                    OnTX();
                }

                // Counts 2 to 4 use clips 0 to 2. Above 4, (count % 3) + 3 cycles the index
                // through 3 to 5, for example 5 → 5, 6 → 3, 7 → 4, so six clips are needed. A
                // count of 1 or less plays nothing.
                if (LastHitCount > 1 && LastHitCount <= 4)
                {
                    Utils.PlaySoundAtPosition(HitCountSound[LastHitCount - 2], Vector3.zero, 0.5f, transform, 1f, false);
                }
                else if (LastHitCount > 4)
                {
                    RepeatCount = (LastHitCount % 3) + 3;
                    Utils.PlaySoundAtPosition(HitCountSound[RepeatCount], Vector3.zero, 0.5f, transform, 1f, false);
                }
			}

            if (SaveLoad.LSSL < LastHitCount)
            {
                SaveLoad.LSSL = LastHitCount;
            }
        }
	}
    void OnTX()
    {
        // A pulse already in progress is not restarted; only a label at rest at scale 1 jumps to 5
        // and eases back.
        if (Label.gameObject.transform.localScale != new Vector3(1, 1, 1))
        {
            return;
        }
        Label.gameObject.transform.localScale = new Vector3(5, 5, 5);
            iTween.ScaleTo(Label.gameObject, iTween.Hash("speed", 100f, "easeType"
              , iTween.EaseType.easeInBack, "islocal", true, "scale", new Vector3(1, 1, 1)));
    }

    void OnDestroy()
    {
    }
}
