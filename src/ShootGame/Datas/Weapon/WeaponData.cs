/*
 * Weapon table row built from a JSON node: name, type and price, plus the base stats for reload
 * time, crit, firing rate, cartridge, accuracy, damage and recoil.
 */
using SimpleJSON;

namespace ShootGame.Datas.Weapon {
    public class WeaponData : LoaderLib.Datas.Data {
        public WeaponData(JSONNode node) : base(node) { }

        public string name { get; set; }
        public int type { get; set; }
        public int price { get; set; }
        public float reloadTime { get; set; }
        public float crit { get; set; }
        public float firingRate { get; set; }
        public float cartridge { get; set; }
        public float accurate { get; set; }
        public float damage { get; set; }
        public float recoil { get; set; }
    }
}
