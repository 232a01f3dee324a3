/*
 * Builds a hollow truncated cone: an outer and an inner wall of the given thickness, running from
 * a bottom ring of radius0 to a top ring of radius1, closed by flat ring caps at both ends.
 * GenerateGeometry clamps its inputs and sizes every array from the side and segment counts. It
 * then fills fixed ranges in order: walls (outer half, then inner half), top and bottom caps, and
 * an end-face block for a sweep shorter than the side count. Wall rows are spaced along the
 * slanted edge rather than straight up. The arrays go into the given Mesh, and the call returns
 * the elapsed milliseconds, or 0 when the vertex budget is exceeded.
 */
using System.Diagnostics;
using UnityEngine;

namespace PrimitivesPro.Primitives
{
    public class HollowConePrimitive : Primitive
    {
        /// <summary>
        /// radius0 is the bottom outer radius, radius1 the top outer radius, and thickness the
        /// horizontal inset of the inner wall from the outer one. Effective ranges are radii and
        /// height 0 to 100, sides 3 to 100 and heightSegments 1 to 100; the later clamps to 250 do
        /// not tighten these. The mesh is cleared and refilled in place.
        /// </summary>
        public static float GenerateGeometry(Mesh mesh, float radius0, float radius1, float thickness, float height, int sides, int heightSegments, NormalsType normalsType, PivotPosition pivotPosition)
        {
            Stopwatch elapsed = new Stopwatch();
            elapsed.Start();

            radius0 = Mathf.Clamp(radius0, 0, 100);
            radius1 = Mathf.Clamp(radius1, 0, 100);
            height = Mathf.Clamp(height, 0, 100);
            sides = Mathf.Clamp(sides, 3, 100);
            heightSegments = Mathf.Clamp(heightSegments, 1, 100);

            float frustumSlice = 0;

            frustumSlice /= 360f;

            // Clearing first drops the old triangles, so assigning a shorter vertex array below
            // cannot leave old indices pointing past its end.
            mesh.Clear();

            heightSegments = Mathf.Clamp(heightSegments, 1, 250);
            sides = Mathf.Clamp(sides, 3, 250);

            // Thickness is capped at the smaller outer radius, so neither the bottom inner radius
            // (radius0 - thickness) nor the top one (radius1 - thickness) goes below 0. Example:
            // radius0 2, radius1 0.5 and thickness 1 cap thickness at 0.5, giving inner radii 1.5
            // and 0.
            var innerRadiusMax = Mathf.Min(radius0, radius1);
            if (thickness > innerRadiusMax)
                thickness = innerRadiusMax;

            // This is the inner radius at the bottom. The inner wall runs along the same slope as
            // the outer one, so at the top it reaches radius1 - thickness.
            var innerRadius = radius0 - thickness;
            var useRadialMapping = false;
            // Number of side steps the walls cover: sides scaled by the part of the turn left in,
            // truncated, and at least 1. Angles still step by a full turn over sides, so fewer
            // steps leave an opening.
            var frustumSides = (int)(sides * (1 - frustumSlice));
            if (frustumSides == 0)
                frustumSides = 1;

            int verticesCount = 0;
            // Wall index count: one 6-index quad per side and height segment, for the outer and
            // the inner surface each.
            int trianglesCount = frustumSides * 6 * heightSegments * 2;

            // Cap vertices: frustumSides + 1 angle steps, each with an inner and an outer
            // position, for the top and the bottom cap.
            int baseVerticesCount = (frustumSides + 1) * 2 * 2;
            int baseTrianglesCount = frustumSides * 6 * 2;

            int sliceVerticesCount = 0;
            int sliceTrianglesCount = 0;
            // An opening in the sweep needs two end faces, each with 4 corners and 2 triangles.
            if (frustumSides < sides)
            {
                sliceVerticesCount = 8;
                sliceTrianglesCount = 12;
            }

            if (normalsType == NormalsType.Face)
            {
                // With face normals each side owns 2 vertices per row over heightSegments + 1
                // rows, doubled for the inner surface; 10 sides and 2 segments give 120.
                verticesCount = frustumSides * (4 + (heightSegments - 1) * 2) * 2;
            }
            else
            {
                // With smooth normals, neighbouring sides share columns, giving frustumSides + 1
                // columns of heightSegments + 1 vertices, doubled for the inner surface; 10 sides
                // and 2 segments give 66.
                verticesCount = (frustumSides + 1) * (heightSegments + 1) * 2;
            }

            // On rejection the error is logged and the mesh stays cleared and empty; the caller
            // gets 0 in place of a time.
            if (verticesCount + baseVerticesCount > 60000)
            {
                UnityEngine.Debug.LogError("Too much vertices!");
                return 0f;
            }

            // Fixed ranges: wall vertices first, cap vertices after them, then any end-face
            // vertices. Triangle indices follow the same order.
            Vector3[] vertices = new Vector3[verticesCount + baseVerticesCount + sliceVerticesCount];
            Vector3[] normals = new Vector3[verticesCount + baseVerticesCount + sliceVerticesCount];
            Vector2[] uv = new Vector2[verticesCount + baseVerticesCount + sliceVerticesCount];
            int[] triangles = new int[trianglesCount + baseTrianglesCount + sliceTrianglesCount];

            Vector3 currentBasePosition = Vector3.zero;

            // Inner wall vertices and indices sit in the second half of the wall ranges, each at
            // its outer counterpart plus this offset.
            int innerVerticesStart = verticesCount / 2;
            int innerTrianglesStart = trianglesCount / 2;

            // Vector from the top outer point to the bottom outer point in the XY plane; its
            // length is the slant length of the wall. Example: radius0 4, radius1 1 and height 4
            // give (3, -4, 0) and a slant of 5.
            Vector3 centerLine = new Vector3(currentBasePosition.x + radius0, currentBasePosition.y, currentBasePosition.z) - new Vector3(currentBasePosition.x + radius1, currentBasePosition.y + height, currentBasePosition.z);
            float centerSlope = centerLine.magnitude;

            Vector3 currentDisplacement = Vector3.zero;
            // Top moves the whole shape down by height and Center by half of it; any other value
            // keeps the bottom ring at y = 0.
            switch (pivotPosition)
            {
                case PivotPosition.Top:
                    currentDisplacement = new Vector3(0, -height, 0);
                    break;
                case PivotPosition.Center:
                    currentDisplacement = new Vector3(0, -height / 2, 0);
                    break;
            }

            if (normalsType == NormalsType.Face)
            {

                int v = 0;
                int t = 0;
                // Rows are spaced evenly along the slant, so the last row lands exactly on the top
                // edge. Example: a slant of 5 with 5 segments places each row 1 unit further along
                // the slope.
                float heightStep = centerSlope / heightSegments;
                for (int i = 0; i < frustumSides; i++)
                {
                    // Angles step a full turn over sides, so side i spans i/sides to (i+1)/sides
                    // of a turn.
                    float angle1 = ((float)i) / sides * Mathf.PI * 2;
                    Vector3 side1 = new Vector3(Mathf.Cos(angle1), 0, Mathf.Sin(angle1)).normalized;
                    // Unit vector from the bottom outer point up to the top outer point at this
                    // angle. Example: radius0 4, radius1 1 and height 4 at angle 0 give (-3, 4,
                    // 0)/5, and moving 5 units along it from (4, 0, 0) reaches (1, 4, 0).
                    Vector3 slope1 = (currentBasePosition + new Vector3(0, height, 0) + side1 * radius1 - (currentBasePosition + side1 * radius0)).normalized;

                    float angle2 = ((float)(i + 1)) / sides * Mathf.PI * 2;
                    Vector3 side2 = new Vector3(Mathf.Cos(angle2), 0, Mathf.Sin(angle2)).normalized;
                    Vector3 slope2 = (currentBasePosition + new Vector3(0, height, 0) + side2 * radius1 - (currentBasePosition + side2 * radius0)).normalized;

                    float currentHeight = 0;
                    int sideVerticesStart = v;
                    // One horizontal normal per side, halfway between its two edges, so the side
                    // shades flat; the inner wall takes the opposite direction.
                    Vector3 quadNormal = (side1 + side2).normalized;

                    // Writes heightSegments + 1 rows of a left and a right vertex, so row s sits
                    // at sideVerticesStart + 2s and + 2s + 1. Each inner vertex starts from
                    // innerRadius and moves along the same slope, which keeps the inner wall a
                    // constant horizontal thickness inside the outer one.
                    for (int s = 0; s <= heightSegments; s++)
                    {
                        //Outer vertices
                        vertices[v] = currentBasePosition + side1 * radius0 + slope1 * currentHeight + currentDisplacement;
                        vertices[v + 1] = currentBasePosition + side2 * radius0 + slope2 * currentHeight + currentDisplacement;
                        normals[v] = quadNormal;
                        normals[v + 1] = quadNormal;
                        uv[v] = new Vector2(((float)i) / sides, ((float)s) / heightSegments);
                        uv[v + 1] = new Vector2(((float)(i + 1)) / sides, ((float)s) / heightSegments);

                        //Inner Vertices
                        vertices[v + innerVerticesStart] = currentBasePosition + side1 * innerRadius + slope1 * currentHeight + currentDisplacement;
                        vertices[v + 1 + innerVerticesStart] = currentBasePosition + side2 * innerRadius + slope2 * currentHeight + currentDisplacement;
                        normals[v + innerVerticesStart] = -quadNormal;
                        normals[v + 1 + innerVerticesStart] = -quadNormal;
                        uv[v + innerVerticesStart] = new Vector2(((float)i) / sides, ((float)s) / heightSegments);
                        uv[v + 1 + innerVerticesStart] = new Vector2(((float)(i + 1)) / sides, ((float)s) / heightSegments);

                        v += 2;
                        currentHeight += heightStep;
                    }

                    // Each quad joins row s (base, base + 1) to row s + 1 (base + 2, base + 3).
                    // The inner triangles list the same corners in the opposite order, so they
                    // face the axis.
                    for (int s = 0; s < heightSegments; s++)
                    {
                        //Outer triangles
                        triangles[t] = sideVerticesStart;
                        triangles[t + 1] = sideVerticesStart + 2;
                        triangles[t + 2] = sideVerticesStart + 1;

                        triangles[t + 3] = sideVerticesStart + 2;
                        triangles[t + 4] = sideVerticesStart + 3;
                        triangles[t + 5] = sideVerticesStart + 1;

                        //Inner triangles
                        triangles[t + innerTrianglesStart] = sideVerticesStart + innerVerticesStart + 1;
                        triangles[t + innerTrianglesStart + 1] = sideVerticesStart + innerVerticesStart + 2;
                        triangles[t + innerTrianglesStart + 2] = sideVerticesStart + innerVerticesStart;

                        triangles[t + innerTrianglesStart + 3] = sideVerticesStart + innerVerticesStart + 1;
                        triangles[t + innerTrianglesStart + 4] = sideVerticesStart + innerVerticesStart + 3;
                        triangles[t + innerTrianglesStart + 5] = sideVerticesStart + innerVerticesStart + 2;

                        // t counts indices in the outer half only; the inner half is reached
                        // through innerTrianglesStart.
                        t += 6;

                        sideVerticesStart += 2;
                    }
                }
            }
            else
            {
                // Smooth walls: column i holds heightSegments + 1 vertices at i*(heightSegments+1)
                // + s, with each inner copy at the same index plus innerVerticesStart.
                int v = 0;
                int t = 0;
                int v2 = 0;
                float heightStep = centerSlope / heightSegments;
                // Loops up to frustumSides inclusive, so the closing column, with u reaching
                // frustumSides/sides, gets written.
                for (int i = 0; i <= frustumSides; i++)
                {
                    float angle = ((float)i) / sides * Mathf.PI * 2;
                    Vector3 side = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)).normalized;
                    Vector3 slope = (currentBasePosition + new Vector3(0, height, 0) + side * radius1 - (currentBasePosition + side * radius0)).normalized;
                    float currentHeight = 0;
                    for (int s = 0; s <= heightSegments; s++)
                    {
                        //Outer vertices                        
                        vertices[v] = currentBasePosition + side * radius0 + slope * currentHeight + currentDisplacement;
                        // Normals point straight out from the axis at this column's angle, so
                        // lighting blends between sides.
                        normals[v] = side;
                        uv[v] = new Vector2(((float)i) / sides, ((float)s) / heightSegments);
                        //Inner Vertices                        
                        vertices[v + innerVerticesStart] = currentBasePosition + side * innerRadius + slope * currentHeight + currentDisplacement;
                        normals[v + innerVerticesStart] = -side;
                        uv[v + innerVerticesStart] = new Vector2(((float)i) / sides, ((float)s) / heightSegments);

                        v += 1;

                        currentHeight += heightStep;
                    }
                }


                // Stitches column i to column i + 1: v2 walks up column i and nextSideIndex walks
                // up column i + 1, one quad per height segment.
                for (int i = 0; i < frustumSides; i++)
                {
                    int nextSideIndex = (i + 1) * (heightSegments + 1);
                    for (int s = 0; s < heightSegments; s++)
                    {
                        //Outer triangles
                        triangles[t] = v2;
                        triangles[t + 1] = v2 + 1;
                        triangles[t + 2] = nextSideIndex;
                        triangles[t + 3] = nextSideIndex;
                        triangles[t + 4] = v2 + 1;
                        triangles[t + 5] = nextSideIndex + 1;

                        //Inner triangles
                        triangles[t + innerTrianglesStart] = nextSideIndex + innerVerticesStart;
                        triangles[t + innerTrianglesStart + 1] = v2 + innerVerticesStart + 1;
                        triangles[t + innerTrianglesStart + 2] = v2 + innerVerticesStart;

                        triangles[t + innerTrianglesStart + 3] = nextSideIndex + innerVerticesStart + 1;
                        triangles[t + innerTrianglesStart + 4] = v2 + innerVerticesStart + 1;
                        triangles[t + innerTrianglesStart + 5] = nextSideIndex + innerVerticesStart;

                        t += 6;
                        v2 += 1;
                        nextSideIndex += 1;
                    }

                    // The inner loop left v2 on the column's top vertex; one more step reaches the
                    // next column's bottom. With heightSegments 2, v2 goes 0, 1, then 3.
                    v2 += 1;
                }
            }

            // The cap range follows the walls. Each angle step writes an inner vertex at the even
            // index and an outer one at the odd index, first for the top cap and then,
            // baseInnerVerticesStart later, for the bottom cap.
            int baseTrianglesStart = trianglesCount;
            int baseVerticesStart = verticesCount;
            int vertexStart = baseVerticesStart;

            int baseInnerStart = vertexStart;
            int baseInnerVerticesStart = baseVerticesCount / 2;
            int baseInnerTrianglesStart = baseTrianglesCount / 2;
            // With planar mapping, each cap's inner ring gets the outer ring's UV radius (0.5) scaled
            // by its inner radius over its outer radius, so it sits inside the outer ring. A cap of
            // radius 0 has no thickness (see the cap above), so both its rings take 0.5.
            float bottomUVfactor = radius0 > 0 ? 0.5f * (innerRadius / radius0) : 0.5f;
            // Example: radius1 1 and thickness 0.5 give 0.25 here, and radius0 2 with the same
            // thickness gives 0.375 for the bottom.
            float topUVfactor = radius1 > 0 ? 0.5f * ((radius1 - thickness) / radius1) : 0.5f;
            // The top cap pair sits at the end of the slant, where the walls end, and the bottom
            // cap pair at y = 0. Normals point straight up on the top cap and straight down on the
            // bottom one.
            for (int i = 0; i <= frustumSides; i++)
            {
                float angle = ((float)i) / sides * Mathf.PI * 2;

                Vector3 side1 = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)).normalized;
                Vector3 slope = (currentBasePosition + new Vector3(0, height, 0) + side1 * radius1 - (currentBasePosition + side1 * radius0)).normalized;

                // Moving the bottom outer point the full slant length lands it on the ring of
                // radius1 at height.
                vertices[vertexStart + 1] = currentBasePosition + side1 * radius0 + slope * centerSlope + currentDisplacement;
                normals[vertexStart + 1] = new Vector3(0, 1, 0);

                // The same move from the inner bottom point gives the inner top ring, of radius
                // radius1 - thickness.
                vertices[vertexStart] = currentBasePosition + side1 * innerRadius + slope * centerSlope + currentDisplacement;
                normals[vertexStart] = new Vector3(0, 1, 0);

                Vector2 normalizedCoords = new Vector2(side1.x * 0.5f, side1.z * 0.5f);
                Vector2 innerNormalizedCoords = new Vector2(side1.x * bottomUVfactor, side1.z * bottomUVfactor);
                Vector2 topInnerNormalizedCoords = new Vector2(side1.x * topUVfactor, side1.z * topUVfactor);
                Vector2 baseUVOffset = new Vector2(0.5f, 0.5f);
                float uvByI = (float)i / sides;
                // Radial mapping runs u around the ring and v from 1 at the inner edge to 0 at the
                // outer edge. Planar mapping centres each cap on (0.5, 0.5), scaling its inner
                // ring by topUVfactor on the top cap and by bottomUVfactor on the bottom one.
                if (useRadialMapping)
                {
                    uv[vertexStart] = new Vector2(uvByI, 1f);
                    uv[vertexStart + 1] = new Vector2(uvByI, 0f);
                }
                else
                {
                    uv[vertexStart] = baseUVOffset + topInnerNormalizedCoords;
                    uv[vertexStart + 1] = baseUVOffset + normalizedCoords;
                }

                vertices[vertexStart + baseInnerVerticesStart + 1] = currentBasePosition + side1 * radius0 + currentDisplacement;
                normals[vertexStart + baseInnerVerticesStart + 1] = new Vector3(0, -1, 0);

                vertices[vertexStart + baseInnerVerticesStart] = currentBasePosition + side1 * innerRadius + currentDisplacement;
                normals[vertexStart + baseInnerVerticesStart] = new Vector3(0, -1, 0);

                if (useRadialMapping)
                {
                    uv[vertexStart + baseInnerVerticesStart] = new Vector2(uvByI, 1f);
                    uv[vertexStart + baseInnerVerticesStart + 1] = new Vector2(uvByI, 0f);
                }
                else
                {
                    uv[vertexStart + baseInnerVerticesStart] = baseUVOffset + innerNormalizedCoords;
                    uv[vertexStart + baseInnerVerticesStart + 1] = baseUVOffset + normalizedCoords;
                }

                vertexStart += 2;
            }

            // One quad per side on each cap, joining the pair at baseInnerStart to the pair at the
            // next angle. The bottom quad is wound the opposite way so it faces down. Example: 10
            // sides and 66 wall vertices make side 0 join 66/67 to 68/69 on top and 88/89 to 90/91
            // below.
            for (int i = 0; i < frustumSides; i++)
            {
                int nextTopVertexIndex = verticesCount + (i + 1) * 2;
                int nextBottomVertexIndex = verticesCount + baseInnerVerticesStart + (i + 1) * 2;
                //Outer triangles                
                triangles[baseTrianglesStart] = nextTopVertexIndex;
                triangles[baseTrianglesStart + 1] = baseInnerStart + 1;
                triangles[baseTrianglesStart + 2] = baseInnerStart;

                triangles[baseTrianglesStart + 3] = nextTopVertexIndex + 1;
                triangles[baseTrianglesStart + 4] = baseInnerStart + 1;
                triangles[baseTrianglesStart + 5] = nextTopVertexIndex;

                //Inner triangles
                triangles[baseTrianglesStart + baseInnerTrianglesStart] = baseInnerStart + baseInnerVerticesStart;
                triangles[baseTrianglesStart + baseInnerTrianglesStart + 1] = baseInnerStart + baseInnerVerticesStart + 1;
                triangles[baseTrianglesStart + baseInnerTrianglesStart + 2] = nextBottomVertexIndex;

                triangles[baseTrianglesStart + baseInnerTrianglesStart + 3] = nextBottomVertexIndex;
                triangles[baseTrianglesStart + baseInnerTrianglesStart + 4] = baseInnerStart + baseInnerVerticesStart + 1;
                triangles[baseTrianglesStart + baseInnerTrianglesStart + 5] = nextBottomVertexIndex + 1;

                baseTrianglesStart += 6;
                baseInnerStart += 2;
            }

            // End faces copy the wall ends' positions so they can carry their own normals and UVs.
            // Slots 0 to 3 close angle 0 (outer bottom, inner bottom, outer top, inner top); slots
            // 4 to 7 close the last edge (outer top, inner bottom, outer bottom, inner top).
            if (frustumSides < sides)
            {
                int sliceTrianglesStart = trianglesCount + baseTrianglesCount;
                int sliceVerticesStart = verticesCount + baseVerticesCount;
                if (normalsType != NormalsType.Face)
                {
                    // Smooth layout: column 0 and column frustumSides, with the bottom of a column
                    // at its start and its top at + heightSegments.
                    vertices[sliceVerticesStart] = vertices[0];
                    vertices[sliceVerticesStart + 1] = vertices[innerVerticesStart];
                    vertices[sliceVerticesStart + 2] = vertices[heightSegments];
                    vertices[sliceVerticesStart + 3] = vertices[innerVerticesStart + heightSegments];
                    vertices[sliceVerticesStart + 4] = vertices[frustumSides * (heightSegments + 1) + heightSegments];
                    vertices[sliceVerticesStart + 5] = vertices[frustumSides * (heightSegments + 1) + innerVerticesStart];
                    vertices[sliceVerticesStart + 6] = vertices[frustumSides * (heightSegments + 1)];
                    vertices[sliceVerticesStart + 7] = vertices[frustumSides * (heightSegments + 1) + innerVerticesStart + heightSegments];
                }
                else
                {
                    // Face layout: the left edge of side 0, and the right edge (+1) of the last
                    // side's block, which starts at (frustumSides - 1) * (heightSegments + 1) * 2.
                    vertices[sliceVerticesStart] = vertices[0];
                    vertices[sliceVerticesStart + 1] = vertices[innerVerticesStart];
                    vertices[sliceVerticesStart + 2] = vertices[heightSegments * 2];
                    vertices[sliceVerticesStart + 3] = vertices[innerVerticesStart + heightSegments * 2];
                    vertices[sliceVerticesStart + 4] = vertices[(frustumSides - 1) * ((heightSegments + 1) * 2) + heightSegments * 2 + 1];
                    vertices[sliceVerticesStart + 5] = vertices[(frustumSides - 1) * ((heightSegments + 1) * 2) + innerVerticesStart + 1];
                    vertices[sliceVerticesStart + 6] = vertices[(frustumSides - 1) * ((heightSegments + 1) * 2) + 1];
                    vertices[sliceVerticesStart + 7] = vertices[(frustumSides - 1) * ((heightSegments + 1) * 2) + innerVerticesStart + heightSegments * 2 + 1];
                }

                triangles[sliceTrianglesStart] = sliceVerticesStart;
                triangles[sliceTrianglesStart + 1] = sliceVerticesStart + 1;
                triangles[sliceTrianglesStart + 2] = sliceVerticesStart + 2;
                triangles[sliceTrianglesStart + 3] = sliceVerticesStart + 3;
                triangles[sliceTrianglesStart + 4] = sliceVerticesStart + 2;
                triangles[sliceTrianglesStart + 5] = sliceVerticesStart + 1;

                triangles[sliceTrianglesStart + 6] = sliceVerticesStart + 4;
                triangles[sliceTrianglesStart + 7] = sliceVerticesStart + 5;
                triangles[sliceTrianglesStart + 8] = sliceVerticesStart + 6;
                triangles[sliceTrianglesStart + 9] = sliceVerticesStart + 7;
                triangles[sliceTrianglesStart + 10] = sliceVerticesStart + 5;
                triangles[sliceTrianglesStart + 11] = sliceVerticesStart + 4;

                // One flat normal per end face, the cross product of two edges of its first
                // triangle, shared by its four corners.
                Vector3 sliceStartNormal = Vector3.Cross(vertices[sliceVerticesStart + 1] - vertices[sliceVerticesStart],
                    vertices[sliceVerticesStart + 2] - vertices[sliceVerticesStart]);

                normals[sliceVerticesStart] = sliceStartNormal;
                normals[sliceVerticesStart + 1] = sliceStartNormal;
                normals[sliceVerticesStart + 2] = sliceStartNormal;
                normals[sliceVerticesStart + 3] = sliceStartNormal;

                Vector3 sliceEndNormal = Vector3.Cross(vertices[sliceVerticesStart + 5] - vertices[sliceVerticesStart + 4],
                    vertices[sliceVerticesStart + 6] - vertices[sliceVerticesStart + 4]);

                normals[sliceVerticesStart + 4] = sliceEndNormal;
                normals[sliceVerticesStart + 5] = sliceEndNormal;
                normals[sliceVerticesStart + 6] = sliceEndNormal;
                normals[sliceVerticesStart + 7] = sliceEndNormal;

                // Each end face's four corners map to the corners of the unit square.
                uv[sliceVerticesStart] = new Vector2(1f, 1f);
                uv[sliceVerticesStart + 1] = new Vector2(0f, 1f);
                uv[sliceVerticesStart + 2] = new Vector2(1f, 0f);
                uv[sliceVerticesStart + 3] = new Vector2(0f, 0f);

                uv[sliceVerticesStart + 4] = new Vector2(1f, 1f);
                uv[sliceVerticesStart + 5] = new Vector2(0f, 0f);
                uv[sliceVerticesStart + 6] = new Vector2(1f, 0f);
                uv[sliceVerticesStart + 7] = new Vector2(0f, 1f);
            }

            // Vertices go in before triangles because Unity rejects triangle indices beyond the
            // current vertex count.
            mesh.vertices = vertices;
            mesh.normals = normals;
            mesh.uv = uv;
            mesh.triangles = triangles;
            mesh.RecalculateBounds();
            MeshUtils.CalculateTangents(mesh);
            elapsed.Stop();
            // ElapsedMilliseconds is a long; the return converts it to float.
            return elapsed.ElapsedMilliseconds;
        }
    }
}
