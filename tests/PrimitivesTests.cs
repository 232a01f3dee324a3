/*
 * Checks the geometry that the PrimitivesPro generators write into a fresh Mesh: vertex and index
 * counts, exact corner positions, normals, planar UVs and tangents. Each test builds a mesh with
 * GenerateGeometry and reads its arrays back. AssertTangents is the shared check that every
 * tangent is orthogonal to its vertex normal and has a handedness of 1 or −1. The expected vertex
 * positions fix the order in which the generators emit walls, caps and end faces, so reordering
 * that output breaks these tests even when the shape stays the same.
 */
using PrimitivesPro.Primitives;
using UnityEngine;
using Xunit;

public class PrimitivesTests : EngineTest
{
    static void AssertTangents(Mesh mesh)
    {
        // normals is indexed by the tangent's index, so it must have at least as many entries as
        // there are vertices.
        Vector3[] normals = mesh.normals;
        Vector4[] tangents = mesh.tangents;
        Assert.Equal(mesh.vertices.Length, tangents.Length);
        for (int i = 0; i < tangents.Length; i++)
        {
            Vector3 t = new Vector3(tangents[i].x, tangents[i].y, tangents[i].z);
            // The normal is normalized first, so the result depends only on the angle and the
            // tangent's length, and 1e-3 leaves room for float error.
            Assert.True(Mathf.Abs(Vector3.Dot(t, normals[i].normalized)) < 1e-3f, "tangent " + i + " is not orthogonal to its normal");
            // w is the handedness Unity uses to build the bitangent, so only exactly 1 or −1
            // passes.
            Assert.True(tangents[i].w == 1f || tangents[i].w == -1f);
        }
    }

    [Fact]
    public void PlaneIsAFlatGridFacingUpWithTangentsAlongU()
    {
        Mesh mesh = new Mesh();
        PlanePrimitive.GenerateGeometry(mesh, 4, 2, 4, 2);

        // 4 by 2 cells give 5 × 3 = 15 corners, and each of the 8 cells is two triangles of 3
        // indices. The corners run from (−2, 0, −1) to (2, 0, 1), a 4 by 2 plane centred on the
        // origin.
        Assert.Equal(15, mesh.vertices.Length);
        Assert.Equal(4 * 2 * 6, mesh.triangles.Length);
        Assert.Equal(new Vector3(-2, 0, -1), mesh.vertices[0]);
        Assert.Equal(new Vector3(2, 0, 1), mesh.vertices[14]);
        foreach (Vector3 n in mesh.normals)
            Assert.Equal(Vector3.up, n);
        AssertTangents(mesh);
        Vector4 tangent = mesh.tangents[0];
        // The first tangent must point along +x, the direction in which u grows. w is taken from
        // the mesh, since either sign passes.
        Assert.Equal(new Vector4(1, 0, 0, tangent.w), tangent);
    }

    /// <summary>Each end face must join the wall's corners: bottom and top, outer and inner.</summary>
    [Theory]
    [InlineData(NormalsType.Face)]
    [InlineData(NormalsType.Smooth)]
    public void SlicedHelixEndFacesJoinTheWallCorners(NormalsType normals)
    {
        Mesh mesh = new Mesh();
        HelixPrimitive.GenerateGeometry(mesh, 1, 2, 1, 8, 2, 180, 0, false, normals, PivotPosition.Bottom);

        Vector3[] v = mesh.vertices;
        // The last eight vertices are the two end faces, four corners each. First comes the start
        // face at angle zero on +x, then the face half a turn on, on −x, whose corners come in a
        // different order.
        int end = v.Length - 8;
        Near(new Vector3(2, 0, 0), v[end]);
        Near(new Vector3(1, 0, 0), v[end + 1]);
        Near(new Vector3(2, 1, 0), v[end + 2]);
        Near(new Vector3(1, 1, 0), v[end + 3]);
        Near(new Vector3(-2, 1, 0), v[end + 4]);
        Near(new Vector3(-1, 0, 0), v[end + 5]);
        Near(new Vector3(-2, 0, 0), v[end + 6]);
        Near(new Vector3(-1, 1, 0), v[end + 7]);
        AssertTangents(mesh);
    }

    [Fact]
    public void FullFlatTurnHasNoEndFacesAndARisingRampHas()
    {
        Mesh full = new Mesh();
        HelixPrimitive.GenerateGeometry(full, 1, 2, 1, 8, 1, 360, 0, false, NormalsType.Smooth, PivotPosition.Bottom);
        // 8 segments give 9 positions around the turn, and the expected 72 vertices leave no room
        // for end faces, because a flat full turn closes on itself.
        Assert.Equal(9 * 2 * 2 + 9 * 2 * 2, full.vertices.Length);

        Mesh rising = new Mesh();
        HelixPrimitive.GenerateGeometry(rising, 1, 2, 1, 8, 1, 360, 50, false, NormalsType.Smooth, PivotPosition.Bottom);
        // Once the ramp rises, its two ends no longer meet, and the two four-corner end faces add
        // exactly 8 vertices.
        Assert.Equal(full.vertices.Length + 8, rising.vertices.Length);
        AssertTangents(rising);
    }

    /// <summary>A negative slice winds the other way, and the walls still face outward.</summary>
    [Theory]
    [InlineData(90f)]
    [InlineData(-90f)]
    public void HelixOuterWallFacesOutwardForBothSliceSigns(float slice)
    {
        Mesh mesh = new Mesh();
        HelixPrimitive.GenerateGeometry(mesh, 1, 2, 1, 4, 1, slice, 0, false, NormalsType.Face, PivotPosition.Bottom);

        Vector3[] v = mesh.vertices;
        int[] t = mesh.triangles;
        // The first triangle's winding normal must agree with its stored normal and point away
        // from the axis, so its dot product with the horizontal radius is positive. This must hold
        // for both signs of the slice.
        Vector3 face = Vector3.Cross(v[t[1]] - v[t[0]], v[t[2]] - v[t[0]]);
        Assert.True(Vector3.Dot(face, mesh.normals[t[0]]) > 0);
        Assert.True(Vector3.Dot(face, new Vector3(v[t[0]].x, 0, v[t[0]].z)) > 0);
    }

    [Fact]
    public void HollowConeCapsThicknessAtTheSmallerRadiusAndCentresOnItsPivot()
    {
        Mesh mesh = new Mesh();
        HollowConePrimitive.GenerateGeometry(mesh, 1, 2, 5, 2, 8, 1, NormalsType.Smooth, PivotPosition.Center);

        Vector3[] v = mesh.vertices;
        // The walls take 9 × 2 × 2 = 36 vertices. The second half, from index 18, is the inner
        // wall, and its even entries form its bottom ring.
        int wall = 9 * 2 * 2;
        // The inner wall's bottom ring shrinks to the axis, not past it.
        for (int i = wall / 2; i < wall; i += 2)
            Near(Vector3.zero, new Vector3(v[i].x, 0, v[i].z));
        // With the pivot at the centre, the 2-high cone runs from y −1 to 1. Vertex 0 is the outer
        // bottom corner at radius 1, and vertex 1 is the outer top corner at radius 2, both at
        // angle zero.
        Near(new Vector3(1, -1, 0), v[0]);
        Near(new Vector3(2, 1, 0), v[1]);
        AssertTangents(mesh);
    }

    /// <summary>On each cap the inner ring's planar UVs sit inside the outer ring's, as the rings do.</summary>
    [Fact]
    public void HollowConeCapUVsKeepTheInnerRingInsideTheOuter()
    {
        Mesh mesh = new Mesh();
        HollowConePrimitive.GenerateGeometry(mesh, 2, 1, 0.5f, 1, 8, 1, NormalsType.Smooth, PivotPosition.Bottom);

        // The caps follow the walls (9 * 2 * 2 vertices): top then bottom, inner ring even, outer odd.
        Vector2[] uv = mesh.uv;
        // The expected values fit u = 0.5 + 0.5 · r / R at angle zero. The top cap, radius 1 with
        // an inner radius of 0.5, gives 0.75. The bottom cap, radius 2 with an inner radius of
        // 1.5, gives 0.875. Each outer ring gives 1.
        Assert.Equal(0.75f, uv[36].x, 3);
        Assert.Equal(1f, uv[37].x, 3);
        Assert.Equal(0.875f, uv[54].x, 3);
        Assert.Equal(1f, uv[55].x, 3);

        Mesh pointed = new Mesh();
        // With a top radius of 0 the cap has nothing to scale its UVs by, and every UV must still
        // be finite rather than NaN or infinite.
        HollowConePrimitive.GenerateGeometry(pointed, 1, 0, 0.5f, 1, 8, 1, NormalsType.Smooth, PivotPosition.Bottom);
        foreach (Vector2 p in pointed.uv)
            Assert.True(float.IsFinite(p.x) && float.IsFinite(p.y));
    }
}
