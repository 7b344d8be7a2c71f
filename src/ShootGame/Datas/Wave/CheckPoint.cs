/*
 * Checkpoint table row built from a JSON node by the LoaderLib base class. It holds a name,
 * fighting, time, coefficient, experience, gold and three goal/num pairs.
 */
using SimpleJSON;

namespace ShootGame.Datas.Wave {
    public class Checkpoint : LoaderLib.Datas.Data {
        public Checkpoint(JSONNode node) : base(node) { }

		
		public string Name { get; set; }
        public int fighting { get; set; }
        public int time { get; set; }
        public float coefficient { get; set; }
        public int Exp { get; set; }
        public int gold { get; set; }
        public int goal1 { get; set; }
        public int num1 { get; set; }
        public int goal2 { get; set; }
        public int num2 { get; set; }
        public int goal3 { get; set; }
        public int num3 { get; set; }

    }
}
