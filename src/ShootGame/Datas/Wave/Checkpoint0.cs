/*
 * Row type for the Checkpoint0 table, with the same fields as Checkpoint. GameConstData loads it
 * under its own cache key, so the two tables stay apart.
 */
using SimpleJSON;

namespace ShootGame.Datas.Wave {
    public class Checkpoint0 : LoaderLib.Datas.Data {
        public Checkpoint0(JSONNode node) : base(node) { }

		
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
