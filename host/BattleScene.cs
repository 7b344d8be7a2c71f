// The battle scenes "map0".."map7" and "mapPVP": their root objects from the game's classes, with the
// inspector links that the unwritten scenes would hold.
using UnityEngine;

namespace Host
{
	public static class BattleScene
	{
		public static void Build(string scene)
		{
		}
	}
}
