/*
 * Builds a flat rectangular grid at y = 0 in the XZ plane, centred on the origin, with UVs running
 * from 0 to 1 across it. GenerateGeometry writes positions and UVs row by row, adds two triangles
 * per cell, lets Unity derive the normals and returns the elapsed milliseconds.
 */
using System.Diagnostics;
using UnityEngine;

namespace PrimitivesPro.Primitives
{
    public class PlanePrimitive : Primitive
    {
        /// <summary>
        /// Sizes are clamped to 0 to 100 and segment counts to 1 to 100; the mesh is cleared and
        /// refilled in place.
        /// </summary>
        public static float GenerateGeometry(Mesh mesh, float width, float length, int widthSegments, int lengthSegments)
        {
            Stopwatch elapsed = new Stopwatch();
            elapsed.Start();

            width = Mathf.Clamp(width, 0, 100);
            length = Mathf.Clamp(length, 0, 100);
            widthSegments = Mathf.Clamp(widthSegments, 1, 100);
            lengthSegments = Mathf.Clamp(lengthSegments, 1, 100);

            mesh.Clear();

            int wVertices = widthSegments + 1;
            int hVertices = lengthSegments + 1;
            int trianglesSize = widthSegments * lengthSegments * 6;
            // Grid of (widthSegments + 1) by (lengthSegments + 1) vertices, with row h, column w
            // at h * wVertices + w. Example: 2 by 3 segments give 12 vertices and 36 indices.
            int verticesSize = wVertices * hVertices;

            if (verticesSize > 60000)
            {
                UnityEngine.Debug.LogError("Too much vertices!");
                return 0f;
            }

            Vector3[] vertices = new Vector3[verticesSize];
            Vector2[] uv = new Vector2[verticesSize];
            int[] triangles = new int[trianglesSize];

            int id = 0;

            float stepU = 1f / widthSegments;
            float stepV = 1f / lengthSegments;

            float stepSizeW = width / widthSegments;
            float stepSizeH = length / lengthSegments;

            for (float h = 0; h < hVertices; h++)
            {
                for (float w = 0; w < wVertices; w++)
                {
                    // Positions start at -width/2 and -length/2. Example: width 4 with 2 segments
                    // puts the columns at x = -2, 0 and 2.
                    vertices[id] = new Vector3(w * stepSizeW - width / 2, 0, h * stepSizeH - length / 2);
                    uv[id++] = new Vector2(w * stepU, h * stepV);
                }
            }

            int tId = 0;
            for (int y = 0; y < lengthSegments; y++)
            {
                for (int x = 0; x < widthSegments; x++)
                {
                    // Cell (x, y) uses lower-left, upper-left, lower-right, then upper-left,
                    // upper-right, lower-right, where upper is row y + 1.
                    triangles[tId] = (y * wVertices) + x;
                    triangles[tId + 1] = ((y + 1) * wVertices) + x;
                    triangles[tId + 2] = (y * wVertices) + x + 1;

                    triangles[tId + 3] = ((y + 1) * wVertices) + x;
                    triangles[tId + 4] = ((y + 1) * wVertices) + x + 1;
                    triangles[tId + 5] = (y * wVertices) + x + 1;
                    tId += 6;
                }
            }

            mesh.vertices = vertices;
            mesh.uv = uv;
            mesh.triangles = triangles;
            // Normals are derived from the triangles, so they can only be computed after the
            // triangles are assigned.
            mesh.RecalculateNormals();
            MeshUtils.CalculateTangents(mesh);
            mesh.RecalculateBounds();
            elapsed.Stop();
            return elapsed.ElapsedMilliseconds;
        }
    }
}
