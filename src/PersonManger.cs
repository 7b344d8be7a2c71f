using UnityEngine;

public class PersonManger : MonoBehaviour {
    private UISprite person;
    private UILabel nameLabel;
    private float timerand;
    private int personrand;
    private float timenumber = 0;
    public int shu;
    private UISlider sil;
    private int numberrand;
    private bool IsRand = true;
    public static int EndRand = 0;
	void Awake () 
    {
        person = transform.Find("Person").GetComponent<UISprite>();
        nameLabel = transform.Find("Label").GetComponent<UILabel>();       
        // The counter starts at a random 0 to 5, so slots stop after differing numbers of rolls.
        // Starting at 2: the Start roll makes it 3, and two more rolls reach 5 and stop.
        numberrand = Random.Range(0, 6);
	}
	void Start () 
    {
        if (IsRand)
        {
            nameLabel.text = "???"; 
        }
        if(CharacterManger.IsPvPload)
        {
            sil = transform.Find("Bar").GetComponent<UISlider>();
            sil.value = 0;
        }
        RandPerson();
	}
    public void OnShowPerson(string _name)
    {
        IsRand = false;
        person.spriteName = _name;
        if (_name == null)
        {
            person.spriteName = "img_topbar_tx" + 1;
        }
    }
    public void OnShowPersonName(string _name)
    {        
        OnTextManage(nameLabel, _name);
    }
    private void OnTextManage(UILabel lab, string str)
    {
        lab.text = str;
        if (lab.text.Length > 4)
        {
            // Names longer than four characters are cut to four and followed by "...".
            lab.text = lab.text.Remove(4);
            lab.text += "...";
        }
    }
	void Update () 
    {
        timenumber += Time.deltaTime;
        if(timenumber > timerand)
        {
            timenumber = 0;
            RandPerson();
        }
        if(numberrand > 4)
        {
            // The counter is reset and rolling stops, so EndRand is incremented at most once per
            // slot.
            numberrand = 0;
            IsRand = false;
            EndRand++;
        }
	}
    private void RandPerson()
    {
        if(CharacterManger.IsPvPload)
        {
             // In the stored-roster view each roll also advances the bar by up to 0.02.
             sil.value += Random.Range(0, 0.02f);
        }
        if(IsRand)
        {
            numberrand++;
            timerand = Random.Range(1, 2f);
            personrand = Random.Range(1, 9);
            person.spriteName = "img_topbar_tx" + personrand;
            CharacterManger.persondata[shu].TX = person.spriteName;       
        }
    }
}
