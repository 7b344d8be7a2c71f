/*
 * Text table row built from a JSON node: one description string.
 */
using SimpleJSON;

namespace ShootGame.Datas.Texts {
    public class GameText : LoaderLib.Datas.Data {
        public GameText(JSONNode node) : base(node) { }

        public string Desc { get; set; }
    }
}
