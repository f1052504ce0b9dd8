/*
 * Copies m_delayTime into m_preDelay on Start, in edit mode as well as in play.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleDelay : MonoBehaviour
{
    public float m_delayTime;
    private float m_preDelay = -1;
    
    void Start()
    {
        m_preDelay = m_delayTime;
    }

    void Update()
    {

    }
}
