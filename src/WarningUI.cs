using UnityEngine;

/// <summary>
/// Marks the HUD's warning sprite (MainUI finds it by the child name "WarningUI" and reads its UISprite
/// alpha to know whether the warning shows); the tweens on the same object fade it.
/// </summary>
public class WarningUI : MonoBehaviour
{
}
