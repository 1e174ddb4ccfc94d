// Stand-in for UnityEngine's 2D physics pieces the game holds: 2D colliders and the settings of a 2D
// rigidbody (kept, not simulated), and PhysicsEvents for 2D trigger messages delivered by the host and
// the tests as the engine would.
namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum RigidbodySleepMode2D { NeverSleep, StartAwake, StartAsleep }
    public enum RigidbodyInterpolation2D { None, Interpolate, Extrapolate }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Rigidbody2D attachedRigidbody => gameObject != null ? gameObject.GetComponentInParent<Rigidbody2D>(true) : null;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool simulated { get; set; } = true;
        public RigidbodySleepMode2D sleepMode { get; set; } = RigidbodySleepMode2D.StartAwake;
        public RigidbodyInterpolation2D interpolation { get; set; }
        public bool useFullKinematicContacts { get; set; }
    }

    public static partial class PhysicsEvents
    {
        public static void Enter(Collider2D trigger, Collider2D other)
        {
            Check(trigger, other);
            if (!trigger.isActiveAndEnabled || !other.isActiveAndEnabled) return;
            Send(trigger.gameObject, trigger.attachedRigidbody?.gameObject, "OnTriggerEnter2D", other);
            Send(other.gameObject, other.attachedRigidbody?.gameObject, "OnTriggerEnter2D", trigger);
        }

        public static void Exit(Collider2D trigger, Collider2D other)
        {
            Check(trigger, other);
            Send(trigger.gameObject, trigger.attachedRigidbody?.gameObject, "OnTriggerExit2D", other);
            Send(other.gameObject, other.attachedRigidbody?.gameObject, "OnTriggerExit2D", trigger);
        }
    }
}
