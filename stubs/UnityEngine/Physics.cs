// A stand-in for the Unity engine: colliders as upright cylinders compared on x and z, and flat
// ground. There is no physics engine.
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;

        internal virtual float Radius => 0f;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;

        internal override float Radius => radius * transform.localScale.x;
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;

        public bool isGrounded { get; private set; }

        internal override float Radius => radius;

        /// <summary>
        /// A horizontal step into a solid collider is not taken and the controller's behaviours hear
        /// of the hit; the controller never sinks below the terrain.
        /// </summary>
        public void Move(Vector3 motion)
        {
            var next = transform.position + new Vector3(motion.x, 0f, motion.z);
            if (motion.x != 0f || motion.z != 0f)
            {
                var solid = World.Active<CapsuleCollider>().FirstOrDefault(c => !c.isTrigger && c.gameObject != gameObject && World.Overlap(next, radius, c));
                if (solid)
                {
                    next = transform.position;
                    World.SendAll(gameObject, "OnControllerColliderHit", new ControllerColliderHit { gameObject = solid.gameObject });
                }
            }
            next.y += motion.y;
            var ground = Terrain.activeTerrain ? Terrain.activeTerrain.SampleHeight(next) : float.MinValue;
            isGrounded = next.y <= ground;
            if (isGrounded)
            {
                next.y = ground;
            }
            transform.position = next;
        }
    }

    public class ControllerColliderHit
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Terrain : Component
    {
        public static Terrain activeTerrain => World.Active<Terrain>().FirstOrDefault();

        /// <summary>
        /// The land is flat, at the terrain object's height.
        /// </summary>
        public float SampleHeight(Vector3 worldPosition) => transform.position.y;
    }
}
