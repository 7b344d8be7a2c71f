/// <summary>
/// The vehicle kinds whose destruction counts for a star goal; the value is the goal code and the index
/// into LoadingUI.IsSmash.
/// </summary>
public enum EnemyType
{
	军用运输车 = 4,
	装甲车 = 5,
	坦克 = 6,
	直升机 = 7,
}
