using UnityEngine;

/// <summary>
/// On the menu's root object: the pages set ScreenName ("map0".."map7", "mapPVP") and call
/// LoadGameScreen to go to that battle scene, with the loading screen (LoadingUI) shown meanwhile.
/// </summary>
public class LoadScreen : MonoBehaviour
{
	public string ScreenName;
	public GameObject loading;

	public void LoadGameScreen()
	{
		Loading.Next();
		if (loading != null)
		{
			loading.SetActive(true);
		}
		Application.LoadLevel(ScreenName);
	}
}
