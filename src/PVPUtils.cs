/// <summary>
/// Team rules by tag: the local player and the friends are one side, the enemies the other.
/// </summary>
public static class PVPUtils
{
	/// <summary> True when both tags are on the same side, so the hit deals no damage. </summary>
	public static bool IsFriendByTag(string tagA, string tagB)
	{
		int side = Side(tagA);
		return side != 0 && side == Side(tagB);
	}

	private static int Side(string tag)
	{
		if (tag == GameTagMask.LocalPlayer || tag == GameTagMask.Friend)
		{
			return 1;
		}
		return tag == GameTagMask.Enemy ? 2 : 0;
	}
}
