// Stand-in for the Unity engine's built-in components (UnityEngine): meshes, renderers, cameras,
// rigidbodies, text meshes and collisions, only the members that the game's scripts call.
using System;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material instance;
        public bool enabled = true;
        /// <summary>The renderer's own material instance.</summary>
        public Material material
        {
            get { return instance ?? (instance = new Material()); }
        }
    }

    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        Vector3[] norms = new Vector3[0];
        Vector2[] uvs = new Vector2[0];
        Vector4[] tans = new Vector4[0];
        int[] tris = new int[0];

        // Like the engine, every getter hands out a copy; a change counts once it is assigned back.
        public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
        public Vector3[] normals { get { return (Vector3[])norms.Clone(); } set { norms = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }
        public Vector4[] tangents { get { return (Vector4[])tans.Clone(); } set { tans = (Vector4[])value.Clone(); } }
        public int[] triangles { get { return (int[])tris.Clone(); } set { tris = (int[])value.Clone(); } }

        public void Clear()
        {
            verts = new Vector3[0];
            norms = new Vector3[0];
            uvs = new Vector2[0];
            tans = new Vector4[0];
            tris = new int[0];
        }

        /// <summary>Each vertex gets the normalized sum of its triangles' (v1 - v0) x (v2 - v0).</summary>
        public void RecalculateNormals()
        {
            norms = new Vector3[verts.Length];
            for (int t = 0; t + 2 < tris.Length; t += 3)
            {
                Vector3 n = Vector3.Cross(verts[tris[t + 1]] - verts[tris[t]], verts[tris[t + 2]] - verts[tris[t]]);
                for (int k = 0; k < 3; k++)
                    norms[tris[t + k]] += n;
            }
            for (int i = 0; i < norms.Length; i++)
                norms[i] = norms[i].normalized;
        }

        /// <summary>Bounds only serve rendering and culling, which this stand-in does not do.</summary>
        public void RecalculateBounds() { }

        internal Mesh Copy() { return (Mesh)MemberwiseClone(); }
    }

    public class MeshFilter : Component
    {
        Mesh instance;
        /// <summary>The filter's own mesh instance; a copied object gets a copy of it.</summary>
        public Mesh mesh
        {
            get { return instance ?? (instance = new Mesh()); }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public float characterSize = 1f;
    }

    public static class GL
    {
        public static bool invertCulling;
    }

    public class Camera : Behaviour
    {
        float[] cullDistances = new float[32];
        const float fieldOfView = 60f;
        public Matrix4x4 projectionMatrix = Matrix4x4.Perspective(fieldOfView, (float)Screen.width / Screen.height, 0.3f, 1000f);

        /// <summary>Per-layer cull distances, 32 entries, copied in and out.</summary>
        public float[] layerCullDistances
        {
            get { return (float[])cullDistances.Clone(); }
            set { cullDistances = (float[])value.Clone(); }
        }

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.LiveObjects())
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled && go.tag == "MainCamera") return c;
                }
                return null;
            }
        }

        /// <summary>Pixels from the bottom left; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float aspect = (float)Screen.width / Screen.height;
            float x = (local.x / (local.z * tan * aspect) + 1) / 2 * Screen.width;
            float y = (local.y / (local.z * tan) + 1) / 2 * Screen.height;
            return new Vector3(x, y, local.z);
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
        public ContactPoint(Vector3 point, Vector3 normal) { this.point = point; this.normal = normal; }
    }

    public class Collision
    {
        public ContactPoint[] contacts;
        public Vector3 relativeVelocity;
        public Collision(Vector3 relativeVelocity, params ContactPoint[] contacts)
        {
            this.relativeVelocity = relativeVelocity;
            this.contacts = contacts;
        }
    }
}
