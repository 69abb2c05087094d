using UnityEngine;

/// <summary>
/// Base class of the game's panels.
/// </summary>
public class BasePanel : MonoBehaviour
{
}
