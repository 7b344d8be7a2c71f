/*
 * Upgrade table row holding float additions that match WeaponData's stats by name: crit, firing
 * rate, cartridge, accuracy, damage and recoil.
 */
using SimpleJSON;

namespace ShootGame.Datas.Weapon {
    public class WeaponUpgrade : LoaderLib.Datas.Data {
        public WeaponUpgrade(JSONNode node) : base(node) { }

        public float critAdd { get; set; }
        public float firingRateAdd { get; set; }
        public float cartridgeAdd { get; set; }
        public float accurateAdd { get; set; }
        public float damageAdd { get; set; }
        public float recoilAdd { get; set; }
    }
}
