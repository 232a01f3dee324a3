/*
 * Drives small scene scripts through the test host. Each test builds its objects inside LoadScene,
 * runs frames with Host.RunFrame or Host.Run, and then checks transforms, camera settings, GUI
 * controls or mesh vertices. A first frame always runs before any assertion, so each script has
 * acted once. Objects are then moved between frames to show how the scripts react. Positions that
 * come from arithmetic are compared with Near, which allows float error.
 */
using PrimitivesPro.Primitives;
using UnityEngine;
using Xunit;

public class SceneScriptTests : EngineTest
{
    [Fact]
    public void ControlProbeHoldsTheMirrorImageOfTheCharacter()
    {
        ControlProbe probe = null;
        LoadScene(() =>
        {
            probe = Make("Probe").AddComponent<ControlProbe>();
            probe.plane = Make("Plane").transform;
            probe.plane.localPosition = new Vector3(0, 0, 5);
            probe.plane.localScale = new Vector3(2, 2, 2);
            probe.character = Make("Character").transform;
            probe.character.localPosition = new Vector3(1, 2, 8);
        });
        // The plane passes through z = 5, so the character at z = 8 is mirrored to 2 · 5 − 8 = 2.
        // x and y stay the same, and the plane's scale of 2 must not change the result.
        Host.RunFrame(0.02f);
        Near(new Vector3(1, 2, 2), probe.transform.position);

        // A quarter turn about y makes the plane face along x through x = 0. The mirror then flips
        // x from 1 to −1 and leaves z at 8.
        probe.plane.rotation = Quaternion.Euler(0, 90, 0);
        Host.RunFrame(0.02f);
        Near(new Vector3(-1, 2, 8), probe.transform.position);
    }

    /// <summary>After one second, at any frame rate, each has turned by its rate.</summary>
    [Theory]
    [InlineData(0.02f)]
    [InlineData(0.1f)]
    public void RotatorsTurnAtTheirRates(float deltaTime)
    {
        CraneRotate crane = null;
        SkyRotate sky = null;
        WindRotate wind = null;
        LoadScene(() =>
        {
            crane = Make("Crane").AddComponent<CraneRotate>();
            crane.speed = 90;
            sky = Make("Sky").AddComponent<SkyRotate>();
            sky.speed = -90;
            wind = Make("Wind").AddComponent<WindRotate>();
        });
        // Both step sizes add up to one second. The crane at 90 degrees per second turns its
        // forward from +z to +x, and the sky at −90 turns its up from +y to +x about z.
        Host.Run(1f, deltaTime);
        Near(new Vector3(1, 0, 0), crane.transform.forward);
        Near(new Vector3(1, 0, 0), sky.transform.up);
        // With nothing set, the wind's up ends 200 degrees about x from +y, at (0, cos 200°, sin
        // 200°).
        Near(new Vector3(0, Mathf.Cos(200 * Mathf.Deg2Rad), Mathf.Sin(200 * Mathf.Deg2Rad)), wind.transform.up);
    }

    [Fact]
    public void RearLayerCullDistanceGivesTheCameraTheEightLayerDistances()
    {
        Camera camera = null;
        LoadScene(() =>
        {
            GameObject go = Make("Rear Camera");
            camera = go.AddComponent<Camera>();
            go.AddComponent<Rear_LayerCullDistance>();
        });
        Host.RunFrame(0.02f);

        float[] d = camera.layerCullDistances;
        // There is one distance per Unity layer, and 0 leaves a layer at the camera's far plane.
        // So exactly eight layers get their own distance.
        Assert.Equal(32, d.Length);
        Assert.Equal(new float[] { 400, 300, 50, 200, 400, 10, 100, 50 }, new[] { d[10], d[12], d[14], d[15], d[18], d[20], d[25], d[26] });
        Assert.Equal(8, System.Array.FindAll(d, x => x != 0).Length);
    }

    [Fact]
    public void SetRigidbodyCenterOfMassLowersTheCentre()
    {
        Rigidbody body = null;
        LoadScene(() =>
        {
            GameObject car = Make("Car");
            body = car.AddComponent<Rigidbody>();
            car.AddComponent<Set_Rigidbody_CenterOfMass>();
        });
        Host.RunFrame(0.02f);
        // After one frame the centre of mass sits 0.2 below the body's origin, with no x or z
        // offset.
        Assert.Equal(new Vector3(0, -0.2f, 0), body.centerOfMass);
    }

    [Fact]
    public void SimpleLODShowsItsLevelAboveItWhileInFrontOfTheCamera()
    {
        GameObject lod = null;
        LoadScene(() =>
        {
            GameObject cam = Make("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            lod = Make("LOD Object");
            lod.transform.localPosition = new Vector3(0, 0, 10);
            LODSwitcher switcher = lod.AddComponent<LODSwitcher>();
            switcher.lodDistances = new float[] { 5, 20 };
            lod.AddComponent<SimpleLODShowInfo>().lodSwitcher = switcher;
        });
        // The object is 10 units in front of the camera, past the first distance of 5 and short of
        // 20, so the label reads level 1.
        Host.RunFrame(0.02f);

        GuiControl label = Assert.Single(Host.Controls);
        Assert.Equal("LOD 1", label.Text);
        Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(0, 2, 10));
        // The label is anchored 2 units above the object. GUI y runs down from the top, so the
        // screen y is flipped with Screen.height, and the rect is then offset 50 to the left and
        // 20 up.
        Assert.Equal(screen.x - 50, label.Rect.Value.x, 3);
        Assert.Equal(Screen.height - screen.y - 20, label.Rect.Value.y, 3);

        // Once the object is behind the camera, no label is drawn.
        lod.transform.position = new Vector3(0, 0, -10);
        Host.RunFrame(0.02f);
        Assert.Empty(Host.Controls);
    }

    [Fact]
    public void SimpleLODTredMillSendsItsObjectBackOnceTenUnitsBehindTheCamera()
    {
        GameObject mill = null;
        LoadScene(() =>
        {
            GameObject cam = Make("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            mill = Make("Walker");
            mill.transform.localPosition = new Vector3(0, 0, 20);
            mill.AddComponent<SimpleLODTredMill>();
        });
        // The first frame runs before any move, so the script has already seen the object at its
        // starting z of 20.
        Host.RunFrame(0.02f);

        mill.transform.position = new Vector3(0, 0, -9);
        Host.RunFrame(0.02f);
        // 9 units behind the camera is within the 10-unit limit, so the object stays where it is.
        Assert.Equal(-9f, mill.transform.position.z);
        mill.transform.position = new Vector3(0, 0, -10.5f);
        Host.RunFrame(0.02f);
        // At 10.5 units behind, it is sent back to z = 20.
        Assert.Equal(20f, mill.transform.position.z);
    }

    [Fact]
    public void MeshDamageDentsTheBodyNearAHardHitUpToItsCapAndLeavesTheWheels()
    {
        Mesh_Damage_RCC damage = null;
        MeshFilter body = null, wheel = null;
        LoadScene(() =>
        {
            GameObject car = Make("Car");
            damage = car.AddComponent<Mesh_Damage_RCC>();
            // No filters are listed, yet the body is still expected to dent, while the mesh under
            // wheelModelsObj is left alone.
            damage.deformableMeshFilters = new MeshFilter[0];
            body = Make("Body", car.transform).AddComponent<MeshFilter>();
            // A 2 by 2 plane with 10 by 10 cells has 11 × 11 = 121 vertices, running from (−1, 0,
            // −1) to (1, 0, 1).
            PlanePrimitive.GenerateGeometry(body.mesh, 2, 2, 10, 10);
            damage.wheelModelsObj = Make("Wheels", car.transform).transform;
            wheel = Make("Wheel", damage.wheelModelsObj).AddComponent<MeshFilter>();
            PlanePrimitive.GenerateGeometry(wheel.mesh, 2, 2, 10, 10);
        });
        Host.RunFrame(0.02f);
        Vector3[] original = body.mesh.vertices;
        Vector3[] wheelOriginal = wheel.mesh.vertices;
        ContactPoint front = new ContactPoint(new Vector3(0, 0, 1), new Vector3(0, 0, 1));

        // An impact at speed 4 is too slow to dent anything.
        Host.Collide(damage.gameObject, new Collision(new Vector3(0, 0, -4), front));
        Assert.Equal(original, body.mesh.vertices);

        Host.Collide(damage.gameObject, new Collision(new Vector3(0, 0, -20), front));
        Vector3[] dented = body.mesh.vertices;
        // With rows running along x, vertex 115 = 10 · 11 + 5 is the middle of the far edge, (0,
        // 0, 1), right at the contact. Vertex 0, about 2.2 away at (−1, 0, −1), stays put.
        Assert.True(dented[115].z < original[115].z - 0.3f, "the vertex at the contact moves in");
        Assert.Equal(original[0], dented[0]);

        for (int i = 0; i < 5; i++)
            Host.Collide(damage.gameObject, new Collision(new Vector3(0, 0, -20), front));
        float most = 0;
        Vector3[] after = body.mesh.vertices;
        for (int i = 0; i < after.Length; i++)
            most = Mathf.Clamp((after[i] - original[i]).magnitude, most, float.MaxValue);
        // Repeated hard hits must build the dent up to maximumDamage and no further.
        Assert.InRange(most, damage.maximumDamage - 0.01f, damage.maximumDamage + 1e-4f);
        Assert.Equal(wheelOriginal, wheel.mesh.vertices);
    }
}
