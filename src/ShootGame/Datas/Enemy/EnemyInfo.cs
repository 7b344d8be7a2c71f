/*
 * Enemy table row built from a JSON node: name, base HP and base attack.
 */
using SimpleJSON;

namespace ShootGame.Datas.Enemy {
    public class EnemyInfo : LoaderLib.Datas.Data {
        public EnemyInfo(JSONNode node) : base(node) { }

        public string name { get; set; }
        public int baseHp { get; set; }
        public int baseAtk { get; set; }
    }
}
