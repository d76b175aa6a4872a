using UnityEngine;

/// <summary>
/// The game's title art on the play screen; it holds no state of its own.
/// </summary>
public class UITitle : MonoBehaviour
{
}
