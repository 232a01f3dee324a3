using UnityEngine;

namespace PrimitivesPro
{
    public static class MeshUtils
    {
        /// <summary>
        /// Writes per-vertex tangents to mesh.tangents from its positions, UVs and normals. Each
        /// tangent is the UV u direction summed over the vertex's triangles, made orthogonal to
        /// the normal; w is 1 or -1, the handedness of normal x tangent against the v direction.
        /// </summary>
        public static void CalculateTangents(Mesh mesh)
        {
            Vector3[] vertices = mesh.vertices;
            Vector3[] normals = mesh.normals;
            Vector2[] uv = mesh.uv;
            int[] triangles = mesh.triangles;

            Vector3[] tan1 = new Vector3[vertices.Length];
            Vector3[] tan2 = new Vector3[vertices.Length];

            for (int t = 0; t + 2 < triangles.Length; t += 3)
            {
                int i1 = triangles[t];
                int i2 = triangles[t + 1];
                int i3 = triangles[t + 2];

                Vector3 e1 = vertices[i2] - vertices[i1];
                Vector3 e2 = vertices[i3] - vertices[i1];
                float s1 = uv[i2].x - uv[i1].x;
                float s2 = uv[i3].x - uv[i1].x;
                float t1 = uv[i2].y - uv[i1].y;
                float t2 = uv[i3].y - uv[i1].y;

                float det = s1 * t2 - s2 * t1;
                // A triangle with degenerate UVs adds no direction.
                if (Mathf.Abs(det) < 1e-12f)
                    continue;
                float r = 1f / det;

                Vector3 sdir = (e1 * t2 - e2 * t1) * r;
                Vector3 tdir = (e2 * s1 - e1 * s2) * r;

                tan1[i1] += sdir; tan1[i2] += sdir; tan1[i3] += sdir;
                tan2[i1] += tdir; tan2[i2] += tdir; tan2[i3] += tdir;
            }

            Vector4[] tangents = new Vector4[vertices.Length];
            for (int i = 0; i < vertices.Length; i++)
            {
                Vector3 n = normals[i];
                // Gram-Schmidt: remove the normal's part so the tangent lies in the surface.
                Vector3 tangent = (tan1[i] - n * Vector3.Dot(n, tan1[i])).normalized;
                float w = Vector3.Dot(Vector3.Cross(n, tan1[i]), tan2[i]) < 0f ? -1f : 1f;
                tangents[i] = new Vector4(tangent.x, tangent.y, tangent.z, w);
            }

            mesh.tangents = tangents;
        }
    }
}
