using UnityEngine;

/// <summary>
/// The crew's tip bubble; UIPlayScene shows it with the fishing panels.
/// </summary>
public class UITipWordBubble : MonoBehaviour
{
}
