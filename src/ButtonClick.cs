using UnityEngine;

/// <summary>
/// Button sound helper of the start screen.
/// </summary>
public class ButtonClick : MonoBehaviour
{
}
