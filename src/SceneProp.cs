using UnityEngine;

/// <summary>
/// A breakable thing of the level.
/// </summary>
public class SceneProp : MonoBehaviour
{
    public void SetDead()
    {
        Destroy(gameObject);
    }
}
