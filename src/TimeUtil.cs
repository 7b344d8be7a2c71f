/// <summary> Whether the battle is paused (UIControl.OnPaused sets it). </summary>
public static class TimeUtil
{
	public static bool Paused;
}
