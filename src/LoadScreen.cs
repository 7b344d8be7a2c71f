using UnityEngine;

/// <summary>
/// On the menu's root object: the pages set ScreenName ("map0".."map7", "mapPVP") and call
/// LoadGameScreen to go to that battle scene.
/// </summary>
public class LoadScreen : MonoBehaviour
{
	public string ScreenName;

	public void LoadGameScreen()
	{
		Loading.Next();
		Application.LoadLevel(ScreenName);
	}
}
