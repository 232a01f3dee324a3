/*
 * Builds a helical ribbon mesh: a hollow wall with inner and outer surfaces, swept through slice
 * degrees around the Y axis while climbing a little with each side. Flat caps run along its top
 * and bottom edges, and two end faces close it when the sweep is open or climbing.
 * GenerateGeometry clamps its inputs and sizes every array up front from the side and segment
 * counts. It then fills fixed index ranges in order: walls (outer half, then inner half), top and
 * bottom caps, then the end faces, which copy positions already written in the wall range and so
 * must come last. The arrays go into the given Mesh, and the call returns the elapsed
 * milliseconds, or 0 when the vertex budget is exceeded.
 */
using System.Diagnostics;
using UnityEngine;

namespace PrimitivesPro.Primitives
{
    public class HelixPrimitive : Primitive
    {
        /// <summary>
        /// radius0 is the inner radius and radius1 the outer one. slice is the sweep in degrees,
        /// and its sign picks the direction; angleratio is a percentage of the full climb. The mesh
        /// is cleared and refilled in place, and the result is the Stopwatch time in milliseconds
        /// as a float. After both rounds of clamping the effective ranges are: radii 0 to 100,
        /// height 0 to 1000, sides 3 to 250, heightSegments 1 to 100.
        /// </summary>
        public static float GenerateGeometry(Mesh mesh, float radius0, float radius1, float height, int sides, int heightSegments, float slice, float angleratio, bool radialMapping, NormalsType normalsType, PivotPosition pivotPosition)
        {
            // Timing covers clamping, array building and the upload to the mesh, tangent
            // generation included.
            Stopwatch elapsed = new Stopwatch();
            elapsed.Start();

			radius0 = Mathf.Clamp(radius0, 0, 100);
			radius1 = Mathf.Clamp(radius1, 0, 100);
			height = Mathf.Clamp(height, 0, 1000);
            sides = Mathf.Clamp(sides, 3, 1000);
            heightSegments = Mathf.Clamp(heightSegments, 1, 100);

			// Turns the percentage into a fraction: 100 gives the full climb set up below, 50
			// gives half of it and 0 gives a flat ring.
			angleratio /= 100f;

			// Clearing first drops the old triangles, so assigning a shorter vertex array below
			// cannot leave old indices pointing past its end.
			mesh.Clear();

            // This second clamp lowers sides from a possible 1000 to 250; heightSegments is
            // already at most 100 by this point.
            heightSegments = Mathf.Clamp(heightSegments, 1, 250);
            sides = Mathf.Clamp(sides, 3, 250);

			int scaledSides = sides;
			if (scaledSides == 0)
				scaledSides = 1;

			int verticesCount = 0;
			// Wall index count: each side and height segment is one quad of 6 indices, written
			// once for the outer surface and once for the inner. Example: 10 sides and 2 segments
			// give 10*6*2*2 = 240.
			int trianglesCount = scaledSides * 6 * heightSegments * 2;

			// Cap vertices: sides + 1 angle steps, each with an inner and an outer position, for
			// both the top and the bottom cap. With 10 sides that is 11*2*2 = 44.
			int baseVerticesCount = (scaledSides + 1) * 2 * 2;
			// Cap indices: one quad per side between the inner and outer rings, for each of the
			// two caps.
			int baseTrianglesCount = scaledSides * 6 * 2;

			int sliceVerticesCount = 0;
			int sliceTrianglesCount = 0;

            // End faces are needed when the sweep is not a full turn, and also when the wall
            // climbs, because a climbing turn ends above where it began even at 360 degrees.
            // Example: slice 360 with angleratio 0 closes the ring and gets no end faces, while
            // slice 360 with angleratio 10 gets them.
            bool hasSlice = angleratio> 0f || !(Mathf.Abs(slice) == 360);
			if (hasSlice)
			{
				// Two end faces, each with 4 corners and 2 triangles.
				sliceVerticesCount = 8;
				sliceTrianglesCount = 12;
			}

			if (normalsType == NormalsType.Face)
			{
				// With face normals each side owns its vertices, so normals do not blend across
				// sides. That is 2 vertices per row times heightSegments + 1 rows, doubled for the
				// inner surface, which equals sides * (heightSegments + 1) * 4. Example: 10 sides
				// and 2 segments give 120.
				verticesCount = scaledSides * (4 + (heightSegments - 1) * 2) * 2;
			}
			else
			{
				// With smooth normals, neighbouring sides share each column of vertices, giving
				// sides + 1 columns of heightSegments + 1 vertices, doubled for the inner surface.
				// The extra column ends the sweep with its own u = 1 and its own climbed height.
				// Example: 10 sides and 2 segments give 11*3*2 = 66.
				verticesCount = (scaledSides + 1) * (heightSegments + 1) * 2;
			}

			// On rejection the error is logged and the mesh stays cleared and empty; the caller
			// gets 0 in place of a time.
			if (verticesCount + baseVerticesCount > 60000)
			{
				UnityEngine.Debug.LogError("Too much vertices!");
				return 0f;
			}

			// All four arrays use fixed ranges: wall vertices in [0, verticesCount), cap vertices
			// after them, then the 8 end-face vertices. Triangle indices follow the same order:
			// walls, caps, end faces.
			Vector3[] vertices = new Vector3[verticesCount + baseVerticesCount + sliceVerticesCount];
			Vector3[] normals = new Vector3[verticesCount + baseVerticesCount + sliceVerticesCount];
			Vector2[] uv = new Vector2[verticesCount + baseVerticesCount + sliceVerticesCount];
			int[] triangles = new int[trianglesCount + baseTrianglesCount + sliceTrianglesCount];

			Vector3 currentBasePosition = Vector3.zero;

			// Outer wall vertices fill the first half of the wall range and inner ones the second
			// half, so an outer index plus this offset gives the matching inner vertex. The
			// triangle ranges are split the same way.
			int innerVerticesStart = verticesCount / 2;
			int innerTrianglesStart = trianglesCount / 2;

			// This is the vertical rise per side at an angleratio of 1, proportional to slice/360
			// divided by sides. For example, slice 360 and 10 sides give a rise of 1 per side.
			float fullRisePerSide = slice * Mathf.Deg2Rad / (2 * Mathf.PI) / sides * 10f;
			// Scale applied to wall and cap normals; at 1 they stay unit length.
			float innerNormalMagnitude = 1;
			// This is the climb per side actually used. The total climb across the sweep is
			// risePerSide * sides = angleratio * slice / 360 * 10; with angleratio 50 and slice
			// 720 that is 0.5 * 2 * 10 = 10 units on top of the wall height.
			float risePerSide = angleratio * fullRisePerSide;
			// A negative slice sweeps the angles the other way, which mirrors the shape and turns
			// every triangle's winding around. With slice < 0, these offsets send each write meant
			// for slot t + 0 to t + 2 and the one for t + 2 to t + 0, swapping the first and third
			// corners. This restores the orientation a positive sweep has.
			int[] indicesShift = {slice > 0 ? 0 : 2, 0, slice > 0 ? 0 : -2};
			Vector3 currentDisplacement = Vector3.zero;

			// Shifts every generated position so the pivot sits where chosen: Top moves the shape
			// down by height, Center by half of it, and any other value keeps the base at y = 0.
			// The climb from risePerSide is not part of this shift.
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
				// Face-normal walls: each side is its own strip of quads, with duplicated edge
				// vertices.
				int v = 0;
				int t = 0;
				float heightStep = height / heightSegments;
				Vector3 currentPosition = currentBasePosition;
				// The right edge of each side starts one climb step above its left edge, so each
				// side slopes upward along the sweep; currentBasePosition holds the height of the
				// left edge.
				currentPosition.y += risePerSide;
				for (int i = 0; i < scaledSides; i++)
				{
					// Side i spans the fractions i/sides to (i+1)/sides of the sweep. Example:
					// slice 180 with 6 sides puts side 1 between 30 and 60 degrees. Mathf.Cos and
					// Mathf.Sin take radians, hence Deg2Rad.
					float angle1 = ((float)i) / sides * slice * Mathf.Deg2Rad;
					Vector3 side1 = new Vector3(Mathf.Cos(angle1), 0, Mathf.Sin(angle1)).normalized;
					float angle2 = ((float)(i + 1)) / sides * slice * Mathf.Deg2Rad;
					Vector3 side2 = new Vector3(Mathf.Cos(angle2), 0, Mathf.Sin(angle2)).normalized;

					float currentHeight = 0;
					int sideVerticesStart = v;
					// One flat normal per side: the horizontal direction halfway between its two
					// edges, so the whole side shades as one face. The inner surface uses the
					// opposite direction.
					Vector3 quadNormal = (side1 + side2).normalized * innerNormalMagnitude;

					// Writes heightSegments + 1 rows of a left and a right vertex each, so row s
					// of this side sits at sideVerticesStart + 2s (left) and + 2s + 1 (right).
					// Each inner copy goes to the same slot plus innerVerticesStart. UV u runs
					// from i/sides to (i+1)/sides across the side, and v runs from 0 to 1 up it.
					for (int s = 0; s <= heightSegments; s++)
					{
						//Outer vertices
						vertices[v] = currentBasePosition + side1 * radius1 + new Vector3(0, currentHeight, 0) + currentDisplacement;
						vertices[v + 1] = currentPosition + side2 * radius1 + new Vector3(0, currentHeight, 0) + currentDisplacement;
						normals[v] = quadNormal;
						normals[v + 1] = quadNormal;
						uv[v] = new Vector2(((float)i) / sides, ((float)s) / heightSegments);
						uv[v + 1] = new Vector2(((float)(i + 1)) / sides, ((float)s) / heightSegments);

						//Inner Vertices
						vertices[v + innerVerticesStart] = currentBasePosition + side1 * radius0 + new Vector3(0, currentHeight, 0) + currentDisplacement;
						vertices[v + 1 + innerVerticesStart] = currentPosition + side2 * radius0 + new Vector3(0, currentHeight, 0) + currentDisplacement;
						normals[v + innerVerticesStart] = -quadNormal;
						normals[v + 1 + innerVerticesStart] = -quadNormal;
						uv[v + innerVerticesStart] = new Vector2(((float)i) / sides, ((float)s) / heightSegments);
						uv[v + 1 + innerVerticesStart] = new Vector2(((float)(i + 1)) / sides, ((float)s) / heightSegments);

						v += 2;
						currentHeight += heightStep;
					}

					// Each quad joins row s (base, base + 1) to row s + 1 (base + 2, base + 3).
					// The outer triangles are (base, base+2, base+1) and (base+2, base+3, base+1);
					// the inner ones list the same corners in the opposite order, so they face the
					// other way.
					for (int s = 0; s < heightSegments; s++)
					{
						//Outer triangles
						triangles[t + indicesShift[0]] = sideVerticesStart;
						triangles[t + 1 + indicesShift[1]] = sideVerticesStart + 2;
						triangles[t + 2 + indicesShift[2]] = sideVerticesStart + 1;
						triangles[t + 3 + indicesShift[0]] = sideVerticesStart + 2;
						triangles[t + 4 + indicesShift[1]] = sideVerticesStart + 3;
						triangles[t + 5 + indicesShift[2]] = sideVerticesStart + 1;

						//Inner triangles
						triangles[t + innerTrianglesStart + indicesShift[0]] = sideVerticesStart + innerVerticesStart + 1;
						triangles[t + innerTrianglesStart + 1 + indicesShift[1]] = sideVerticesStart + innerVerticesStart + 2;
						triangles[t + innerTrianglesStart + 2 + indicesShift[2]] = sideVerticesStart + innerVerticesStart;
						triangles[t + innerTrianglesStart + 3 + indicesShift[0]] = sideVerticesStart + innerVerticesStart + 1;
						triangles[t + innerTrianglesStart + 4 + indicesShift[1]] = sideVerticesStart + innerVerticesStart + 3;
						triangles[t + innerTrianglesStart + 5 + indicesShift[2]] = sideVerticesStart + innerVerticesStart + 2;

						// t counts indices in the outer half only; the inner half is reached
						// through innerTrianglesStart.
						t += 6;

						sideVerticesStart += 2;
					}


					// Both edges climb one step for the next side, which keeps its left edge level
					// with this side's right edge so that neighbouring sides meet.
					currentBasePosition.y += risePerSide;
					currentPosition.y += risePerSide;
				}
			}
			else
			{
				// Smooth-normal walls: each column of vertices is shared by the sides on either
				// side of it. Column i holds heightSegments + 1 vertices at i*(heightSegments+1) +
				// s, with the inner copy at the same index plus innerVerticesStart.
				int v = 0;
				int v2 = 0;
				int t = 0;
				float heightStep = height / heightSegments;
				// Loops up to sides inclusive, so the closing column at the end of the sweep gets
				// written.
				for (int i = 0; i <= scaledSides; i++)
				{
					float angle1 = ((float)i) / sides * slice * Mathf.Deg2Rad;
					Vector3 side1 = new Vector3(Mathf.Cos(angle1), 0, Mathf.Sin(angle1)).normalized;
					float currentHeight = 0;
					for (int s = 0; s <= heightSegments; s++)
					{
						//Outer vertices
						vertices[v] = currentBasePosition + side1 * radius1 + new Vector3(0, currentHeight, 0) + currentDisplacement;
						// Normals point straight out from the axis at this column's angle, so
						// lighting blends across the sides.
						normals[v] = side1 * innerNormalMagnitude;
						uv[v] = new Vector2(((float)i) / sides, ((float)s) / heightSegments);

						//Inner Vertices
						vertices[v + innerVerticesStart] = currentBasePosition + side1 * radius0 + new Vector3(0, currentHeight, 0) + currentDisplacement;
						normals[v + innerVerticesStart] = -side1 * innerNormalMagnitude;
						uv[v + innerVerticesStart] = new Vector2(((float)i) / sides, ((float)s) / heightSegments);

						v += 1;

						currentHeight += heightStep;
					}

					// Each next column climbs one step, so column i sits i * risePerSide above the
					// first.
					currentBasePosition.y += risePerSide;
				}


				// Stitches column i to column i + 1, one quad per height segment: v2 walks up
				// column i and nextSideIndex walks up column i + 1. The outer and inner surfaces
				// get opposite windings.
				for (int i = 0; i < scaledSides; i++)
				{
					// Example: heightSegments 2 gives columns of 3 vertices, so column 1 starts at
					// index 3.
					int nextSideIndex = (i + 1) * (heightSegments + 1);
					for (int s = 0; s < heightSegments; s++)
					{
						//Outer triangles
						triangles[t + indicesShift[0]] = v2;
						triangles[t + 1 + indicesShift[1]] = v2 + 1;
						triangles[t + 2 + indicesShift[2]] = nextSideIndex;

						triangles[t + 3 + indicesShift[0]] = nextSideIndex;
						triangles[t + 4 + indicesShift[1]] = v2 + 1;
						triangles[t + 5 + indicesShift[2]] = nextSideIndex + 1;

						//Inner triangles
						triangles[t + innerTrianglesStart + indicesShift[0]] = nextSideIndex + innerVerticesStart;
						triangles[t + innerTrianglesStart + 1 + indicesShift[1]] = v2 + innerVerticesStart + 1;
						triangles[t + innerTrianglesStart + 2 + indicesShift[2]] = v2 + innerVerticesStart;

						triangles[t + innerTrianglesStart + 3 + indicesShift[0]] = nextSideIndex + innerVerticesStart + 1;
						triangles[t + innerTrianglesStart + 4 + indicesShift[1]] = v2 + innerVerticesStart + 1;
						triangles[t + innerTrianglesStart + 5 + indicesShift[2]] = nextSideIndex + innerVerticesStart;

						t += 6;
						v2 += 1;
						nextSideIndex += 1;
					}

					// The inner loop moved v2 by heightSegments, leaving it on the column's top
					// vertex; one more step lands on the next column's bottom. With heightSegments
					// 2, v2 goes 0, 1, then 3.
					v2 += 1;
				}
			}

			// The cap range starts right after the walls. Within each cap, every angle step writes
			// a pair: the inner radius at the even index and the outer radius at the odd one.
			int baseTrianglesStart = trianglesCount;
			int baseVerticesStart = verticesCount;
			int vertexStart = baseVerticesStart;

			int baseInnerStart = vertexStart;
			// Offset from a top-cap vertex to its matching bottom-cap vertex, because the bottom
			// cap fills the second half of the cap range. baseInnerTrianglesStart splits the cap
			// indices the same way.
			int baseInnerVerticesStart = baseVerticesCount / 2;
			int baseInnerTrianglesStart = baseTrianglesCount / 2;
			// With planar mapping a cap's outer edge maps to a circle of UV radius 0.5 around
			// (0.5, 0.5), and its inner edge to a circle scaled by radius0 over radius1. Example:
			// radius0 1 and radius1 2 give 0.25.
			float innerUVfactor = 0.5f * (radius0 / radius1);
			// The caps restart from height 0 and climb by the same risePerSide per angle as the
			// walls, so they stay on the wall edges.
			currentBasePosition = Vector3.zero;
			// Each step writes the top-cap pair at vertexStart and the bottom-cap pair
			// baseInnerVerticesStart further on, which is why vertexStart advances by 2. Normals
			// point straight up on the top cap and straight down on the bottom one.
			for (int i = 0; i <= scaledSides; i++)
			{
				float angle = ((float)i) / sides * slice * Mathf.Deg2Rad;

				Vector3 side1 = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)).normalized;

				vertices[vertexStart] = currentBasePosition + side1 * radius0 + new Vector3(0f, height, 0f) + currentDisplacement;
				normals[vertexStart] = new Vector3(0, 1, 0) * innerNormalMagnitude;
				vertices[vertexStart + 1] = currentBasePosition + side1 * radius1 + new Vector3(0, height, 0) + currentDisplacement;
				normals[vertexStart + 1] = new Vector3(0, 1, 0) * innerNormalMagnitude;
				Vector2 normalizedCoords = new Vector2(side1.x * 0.5f, side1.z * 0.5f);
				Vector2 innerNormalizedCoords = new Vector2(side1.x * innerUVfactor, side1.z * innerUVfactor);
				Vector2 baseUVOffset = new Vector2(0.5f, 0.5f);
				float uvByI = (float)i / sides;
				// Radial mapping runs u around the sweep and v from 1 at the inner edge to 0 at
				// the outer edge. Planar mapping projects the ring straight down onto the texture.
				if (radialMapping)
				{
					uv[vertexStart] = new Vector2(uvByI, 1f);
					uv[vertexStart + 1] = new Vector2(uvByI, 0f);
				}
				else
				{
					uv[vertexStart] = baseUVOffset + innerNormalizedCoords;
					uv[vertexStart + 1] = baseUVOffset + normalizedCoords;
				}

				// Bottom-cap pair at the same angle, placed at y = 0 plus the climb instead of at
				// height.
				vertices[vertexStart + baseInnerVerticesStart] = currentBasePosition + side1 * radius0 + currentDisplacement;
				normals[vertexStart + baseInnerVerticesStart] = new Vector3(0, -1, 0) * innerNormalMagnitude;
				vertices[vertexStart + baseInnerVerticesStart + 1] = currentBasePosition + side1 * radius1 + currentDisplacement;
				normals[vertexStart + baseInnerVerticesStart + 1] = new Vector3(0, -1, 0) * innerNormalMagnitude;
				if (radialMapping)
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
				currentBasePosition.y += risePerSide;
			}

			// One quad per side on each cap, joining the pair at baseInnerStart (current angle) to
			// the pair at nextTopVertexIndex (next angle). The bottom quad is wound the opposite
			// way so it faces down. Example: 10 sides and 66 wall vertices make side 0 join 66/67
			// to 68/69 on top and 88/89 to 90/91 below.
			for (int i = 0; i < scaledSides; i++)
			{
				int nextTopVertexIndex = verticesCount + (i + 1) * 2;
				int nextBottomVertexIndex = verticesCount + baseInnerVerticesStart + (i + 1) * 2;
				//Outer triangles
				triangles[baseTrianglesStart + indicesShift[0]] = nextTopVertexIndex;
				triangles[baseTrianglesStart + 1 + indicesShift[1]] = baseInnerStart + 1;
				triangles[baseTrianglesStart + 2 + indicesShift[2]] = baseInnerStart;
				triangles[baseTrianglesStart + 3 + indicesShift[0]] = nextTopVertexIndex + 1;
				triangles[baseTrianglesStart + 4 + indicesShift[1]] = baseInnerStart + 1;
				triangles[baseTrianglesStart + 5 + indicesShift[2]] = nextTopVertexIndex;

				//Inner triangles
				triangles[baseTrianglesStart + baseInnerTrianglesStart + indicesShift[0]] = baseInnerStart + baseInnerVerticesStart;
				triangles[baseTrianglesStart + baseInnerTrianglesStart + 1 + indicesShift[1]] = baseInnerStart + baseInnerVerticesStart + 1;
				triangles[baseTrianglesStart + baseInnerTrianglesStart + 2 + indicesShift[2]] = nextBottomVertexIndex;
				triangles[baseTrianglesStart + baseInnerTrianglesStart + 3 + indicesShift[0]] = nextBottomVertexIndex;
				triangles[baseTrianglesStart + baseInnerTrianglesStart + 4 + indicesShift[1]] = baseInnerStart + baseInnerVerticesStart + 1;
				triangles[baseTrianglesStart + baseInnerTrianglesStart + 5 + indicesShift[2]] = nextBottomVertexIndex + 1;

				baseTrianglesStart += 6;
				baseInnerStart += 2;
			}

			// The 8 end-face corners copy wall positions rather than reuse their indices, so they
			// can have their own normals and UVs. Slots 0 to 3 close the start of the sweep (outer
			// bottom, inner bottom, outer top, inner top); slots 4 to 7 close the end (outer top,
			// inner bottom, outer bottom, inner top).
			if (hasSlice)
			{
				int sliceTrianglesStart = trianglesCount + baseTrianglesCount;
				int sliceVerticesStart = verticesCount + baseVerticesCount;
				if (normalsType != NormalsType.Face)
				{
					// Smooth layout: column 0 opens the sweep and column sides closes it. A
					// column's bottom vertex is at its start and its top at + heightSegments.
					vertices[sliceVerticesStart] = vertices[0];
					vertices[sliceVerticesStart + 1] = vertices[innerVerticesStart];
					vertices[sliceVerticesStart + 2] = vertices[heightSegments];
					vertices[sliceVerticesStart + 3] = vertices[innerVerticesStart + heightSegments];
					vertices[sliceVerticesStart + 4] = vertices[scaledSides * (heightSegments + 1) + heightSegments];
					vertices[sliceVerticesStart + 5] = vertices[scaledSides * (heightSegments + 1) + innerVerticesStart];
					vertices[sliceVerticesStart + 6] = vertices[scaledSides * (heightSegments + 1)];
					vertices[sliceVerticesStart + 7] = vertices[scaledSides * (heightSegments + 1) + innerVerticesStart + heightSegments];
				}
				else
				{
					// Face layout: the start face uses the left edge of side 0 (rows 0 and
					// heightSegments, at 0 and heightSegments*2). The end face uses the right edge
					// (+1) of the last side's block, which starts at (sides - 1) * (heightSegments
					// + 1) * 2.
					vertices[sliceVerticesStart] = vertices[0];
					vertices[sliceVerticesStart + 1] = vertices[innerVerticesStart];
					vertices[sliceVerticesStart + 2] = vertices[heightSegments * 2];
					vertices[sliceVerticesStart + 3] = vertices[innerVerticesStart + heightSegments * 2];
					vertices[sliceVerticesStart + 4] = vertices[(scaledSides - 1) * ((heightSegments + 1) * 2) + heightSegments * 2 + 1];
					vertices[sliceVerticesStart + 5] = vertices[(scaledSides - 1) * ((heightSegments + 1) * 2) + innerVerticesStart + 1];
					vertices[sliceVerticesStart + 6] = vertices[(scaledSides - 1) * ((heightSegments + 1) * 2) + 1];
					vertices[sliceVerticesStart + 7] = vertices[(scaledSides - 1) * ((heightSegments + 1) * 2) + innerVerticesStart + heightSegments * 2 + 1];
				}

				// Each end face is two triangles. A sweep with slice at 0 or below writes the same
				// six indices in reverse slot order, which turns the winding around just as
				// indicesShift does for the walls.
				if (slice > 0)
				{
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
				}
				else
				{
					triangles[sliceTrianglesStart + 5] = sliceVerticesStart;
					triangles[sliceTrianglesStart + 4] = sliceVerticesStart + 1;
					triangles[sliceTrianglesStart + 3] = sliceVerticesStart + 2;
					triangles[sliceTrianglesStart + 2] = sliceVerticesStart + 3;
					triangles[sliceTrianglesStart + 1] = sliceVerticesStart + 2;
					triangles[sliceTrianglesStart] = sliceVerticesStart + 1;

					triangles[sliceTrianglesStart + 11] = sliceVerticesStart + 4;
					triangles[sliceTrianglesStart + 10] = sliceVerticesStart + 5;
					triangles[sliceTrianglesStart + 9] = sliceVerticesStart + 6;
					triangles[sliceTrianglesStart + 8] = sliceVerticesStart + 7;
					triangles[sliceTrianglesStart + 7] = sliceVerticesStart + 5;
					triangles[sliceTrianglesStart + 6] = sliceVerticesStart + 4;
				}
				// Each end face gets one flat normal, the cross product of two edges of its first
				// triangle, shared by all four of its corners.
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

				// Each end face's four corners map to the four corners of the unit square.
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
