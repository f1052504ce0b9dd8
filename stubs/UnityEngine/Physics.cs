// Stand-in for the Unity engine's physics: sphere colliders, overlap queries and trigger contacts.
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public float radius = 0.5f;
        public bool isTrigger;

        /// <summary>
        /// Each collider is a centred sphere here, unlike Unity's real shapes.
        /// </summary>
        internal bool Touches(Vector3 point, float otherRadius) => Vector3.Distance(transform.position, point) <= radius + otherRadius;
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Engine.All<Collider>()
                .Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Touches(position, radius))
                .ToArray();
    }
}
