/*
 * Shows loot feedback when this object awards gold or diamonds. Each call spawns a fly-text object
 * under the main UI, labelled with the given amount, then spawns a loot prefab at this object's
 * position and attaches an AutoDestroy with time 2. Both methods read the transform cached in
 * Start, so they must not be called before Start runs.
 */
using UnityEngine;

public class LootAwards : MonoBehaviour
{

    public GameObject FlyTextGM;

    public GameObject LootGoldPrefab;

    public GameObject LootDiamondPrefab;

    /// <summary>
    /// Null until Start assigns it, so an earlier PlayGold or PlayDiamond call fails on its
    /// position.
    /// </summary>
    Transform _Transform;
    // Use this for initialization
    void Start()
    {
        _Transform = transform;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayGold(int num = 1000)
    {
        Vector3 postion = new Vector3(0, 0, 0);
        Quaternion rotation = new Quaternion(0, 0, 0, 0);
        GameObject flyTextGO = Spawner.Spawn(FlyTextGM, postion, rotation);
        // Reparenting places the spawned text under the main UI object's hierarchy.
        flyTextGO.transform.parent = UIControl.instance.mainUI.transform;

        FlyText flyText = flyTextGO.GetComponent<FlyText>();
        flyText.SetViewParam("金币",num);

        GameObject gold = Spawner.Spawn(LootGoldPrefab);
        gold.transform.position = _Transform.position;
        AutoDestroy desper = gold.AddComponent<AutoDestroy>();
        desper.time = 2;

    }

    /// <summary>
    /// Follows the same steps as PlayGold, but with the diamond label, the diamond prefab and a
    /// default amount of 10.
    /// </summary>
    public void PlayDiamond(int num = 10)
    {
        Vector3 postion = new Vector3(0, 0, 0);
        Quaternion rotation = new Quaternion(0, 0, 0, 0);
        GameObject flyTextGO = Spawner.Spawn(FlyTextGM, postion, rotation);
        flyTextGO.transform.parent = UIControl.instance.mainUI.transform;

        FlyText flyText = flyTextGO.GetComponent<FlyText>();
        flyText.SetViewParam("钻石", num);

        GameObject diamond = Spawner.Spawn(LootDiamondPrefab);
        diamond.transform.position = _Transform.position;
        AutoDestroy desper = diamond.AddComponent<AutoDestroy>();
        desper.time = 2;
    }

}
