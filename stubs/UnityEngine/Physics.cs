// Stand-in for Unity's colliders: plain spheres that Engine checks for new overlaps each frame.
namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
        /// <summary>Host-side: marks the collider of a particle effect, which reports OnParticleCollision.</summary>
        public bool particles;

        internal virtual bool Overlaps(Collider other) => false;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * System.Math.Max(Mathf.Abs(s.x), System.Math.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        internal override bool Overlaps(Collider other) =>
            other is SphereCollider s && Vector3.Distance(transform.position, s.transform.position) < WorldRadius + s.WorldRadius;
    }

    public class Collision
    {
        public Collision(Collider other) { collider = other; }
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
    }
}
