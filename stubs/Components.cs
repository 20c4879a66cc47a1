// Stand-in for the Unity engine's built-in components the scripts use: Rigidbody (forces change
// the velocity by their ForceMode; nothing is simulated), colliders, joints, meshes, renderers,
// Animator, the UI's Text, Slider and Toggle, and the NavMeshAgent.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic;
        public float mass = 1f;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity = velocity + change(force, mode);

        /// <summary>The body's inertia is taken as its mass.</summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity = angularVelocity + change(torque, mode);

        /// <summary>A force away from position, falling off linearly to nothing at radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            if (away.magnitude < explosionRadius)
                AddForce(away.normalized * (explosionForce * (1f - away.magnitude / explosionRadius)));
        }

        // Force and Impulse divide by the mass; Force and Acceleration act over one physics step.
        Vector3 change(Vector3 amount, ForceMode mode)
        {
            if (isKinematic)
                return Vector3.zero;
            if (mode == ForceMode.Force || mode == ForceMode.Impulse)
                amount = amount * (1f / mass);
            return mode == ForceMode.Force || mode == ForceMode.Acceleration ? amount * Time.fixedDeltaTime : amount;
        }
    }

    public class Collision
    {
        public GameObject gameObject;

        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class HingeJoint : Component { }

    public class FixedJoint : Component { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public int subMeshCount => 1;

        public int[] GetTriangles(int submesh) => triangles;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];

        public Material material
        {
            get => materials[0];
            set => materials = new[] { value };
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class Animator : Component
    {
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) => triggers.Add(name);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Toggle : Component
    {
        public bool isOn;
        public bool interactable = true;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        public Vector3 destination;
    }
}
