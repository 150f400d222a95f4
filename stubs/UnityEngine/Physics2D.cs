// Stand-in for the Unity engine's 2D physics, with no physics engine: bodies move by their velocity
// each frame, with no gravity; contacts begin and end when the host says so (Host.Touch, Host.Part).
namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;
        /// <summary>A kinematic body takes no forces and does not move.</summary>
        public bool isKinematic;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (!isKinematic)
                velocity += force / mass * Scale(mode);
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (!isKinematic)
                angularVelocity += torque / mass * Scale(mode);
        }

        static float Scale(ForceMode2D mode)
        {
            return mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>True while it has a contact.</summary>
        public bool IsTouchingLayers(int layerMask = -1)
        {
            return Host.IsTouching(this);
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class FixedJoint2D : Behaviour
    {
    }

    public class HingeJoint2D : Behaviour
    {
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public Collider2D collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject { get; private set; }
    }
}
