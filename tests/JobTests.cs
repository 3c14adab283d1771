/*
 * Builds a scene with Program.Build and runs it through PlayerLoop frames of 0.1 seconds, checking
 * from outside how the camera rig, clicked rings, the spawner's bar, the node grid and the
 * destroyer behave. Every test drives the static Input sets and PlayerLoop, so parallel runs are
 * turned off for the assembly. xUnit makes a new JobTests for each test, so each one gets its own
 * scene from the field initializer.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    private readonly Scene scene = Program.Build();

    private static void Play(int frames, params KeyCode[] keys)
    {
        // Only keys are reset here, so held mouse buttons and mouseX carry over between calls.
        // Frame empties buttonsDown after every frame, so a down added before Play lasts only its
        // first frame.
        Input.keys.Clear();
        Input.keys.UnionWith(keys);
        for(int frame = 0; frame < frames; frame++) PlayerLoop.Frame(0.1f);
    }

    private static void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.buttonsDown.Add(0);
        Play(1);
    }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        // This sums the absolute differences over the three axes, so 0.01 bounds the total error
        // rather than each axis, and a failure message shows the actual vector.
        Assert.True(MathF.Abs(expected.x - actual.x) + MathF.Abs(expected.y - actual.y) + MathF.Abs(expected.z - actual.z) < 0.01f, actual.ToString());
    }

    private static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    [Fact]
    public void KeysMoveTheRigAlongItsOwnAxesAndTurnItAboutWorldUp()
    {
        Transform rig = scene.rig.transform;
        Play(10, KeyCode.Z);
        Play(10, KeyCode.W, KeyCode.D);
        Play(5, KeyCode.S, KeyCode.A);
        Near(new Vector3(1, 5, -1), rig.position);
        Play(10, KeyCode.C);
        Near(new Vector3(0, 0, 1), rig.forward);
        // With the right button held and mouseX at 1, ten frames must turn forward from +z to +x,
        // a quarter turn about world up.
        Input.buttons.Add(1);
        Input.mouseX = 1;
        Play(10);
        Near(new Vector3(1, 0, 0), rig.forward);
    }

    [Fact]
    public void QAndEZoomInBothModesAndAMiddleClickTogglesThem()
    {
        Camera camera = scene.camera.GetComponent<Camera>();
        Play(10, KeyCode.E);
        Play(5, KeyCode.Q);
        Near(new Vector3(0, 4, 0), camera.transform.position);
        Input.buttonsDown.Add(2);
        Play(1);
        Assert.True(camera.orthographic);
        Play(10, KeyCode.Q);
        Play(5, KeyCode.E);
        Assert.Equal(4.8, camera.orthographicSize, 3);
    }

    [Fact]
    public void AClickOnTheSurfaceSpawnsOneEnabledRingAtTheHitPointAndOneOffItNone()
    {
        Click(0, 0);
        Assert.Empty(Tagged("Sphere Collider Expansion"));
        // (400, 300) is the centre of the stub camera's screen, so that ray runs straight along
        // the camera's forward. The corner click at (0, 0) above must spawn nothing.
        Click(400, 300);
        GameObject ring = Assert.Single(Tagged("Sphere Collider Expansion"));
        Near(new Vector3(0, 0.05f, 0), ring.transform.position);
        Assert.True(ring.GetComponent<SphereColliderExpansion>().enabled);
    }

    [Fact]
    public void TemplatesDisableThemselvesAndARingGrowsFromARadiusOf001ThenGoes()
    {
        Click(400, 300);
        Assert.False(scene.ring.GetComponent<SphereColliderExpansion>().enabled);
        Assert.False(scene.bar.GetComponent<BoxColliderExpansion>().enabled);
        SphereCollider ring = Tagged("Sphere Collider Expansion")[0].GetComponent<SphereCollider>();
        // The ring cloned during the Click frame's Update starts only now, and Start and Update
        // both run in this frame. So one step of 0.1 s must take the radius from 0.01 to 0.21.
        Play(1);
        Assert.Equal(0.01 + 2 * 0.1, ring.radius, 3);
        Play(18);
        Assert.True(ring.radius > 2.7f);
        Play(5);
        Assert.Empty(Tagged("Sphere Collider Expansion"));
    }

    [Fact]
    public void TheSpawnerMakesOneBarThatGrowsAndSnapsBackWhenItsSlowdownReaches3()
    {
        Transform turned = new GameObject().transform;
        scene.spawner.transform.SetParent(turned);
        // SetParent kept the spawner's world pose, so turning the new parent 90 degrees about
        // world y carries the spawner with it, and the bar must then face +x.
        turned.Rotate(0, 90, 0, Space.World);
        Play(1);
        GameObject bar = Assert.Single(Tagged("Box Collider Expansion"));
        Assert.Same(bar.transform, scene.spawner.transform.GetChild(0));
        Near(Vector3.right, bar.transform.forward);
        Play(1);
        Near(new Vector3(42, 3, 3), bar.transform.localScale);
        Play(19);
        Assert.True(bar.transform.localScale.x > 70);
        Play(1);
        Near(new Vector3(40, 1, 1), bar.transform.localScale);
        Play(1);
        Assert.True(bar.transform.localScale.x > 40);
    }

    [Fact]
    public void GridMakesASpringHeldNodeAndATwinForEachVertex()
    {
        // Moving the surface to (2, 0, 0) and yawing it 90 degrees maps local (x, y, z) to (z, y,
        // -x). So vertex (1, 0, 0) must give a node at (2, 0, -6) by the expected formula below.
        scene.surface.transform.position = new Vector3(2, 0, 0);
        scene.surface.transform.Rotate(0, 90, 0, Space.World);
        Play(1);
        Vector3[] vertices = scene.surface.GetComponent<MeshFilter>().mesh.vertices;
        Transform nodes = Tagged("Main Spheres")[0].transform, twins = Tagged("Spring Spheres")[0].transform;
        for(int i = 0; i < vertices.Length; i++)
        {
            GameObject node = nodes.GetChild(i).gameObject, twin = twins.GetChild(i).gameObject;
            Near(new Vector3(2 + 6 * vertices[i].z, 0, -6 * vertices[i].x), node.transform.position);
            Assert.NotNull(node.GetComponent<MeshRenderer>());
            Assert.Null(twin.GetComponent<MeshRenderer>());
            Assert.Null(twin.GetComponent<MeshFilter>());
            SpringJoint joint = node.GetComponent<SpringJoint>();
            Near(new Vector3(0, -5, 0), joint.anchor);
            Near(Vector3.up, joint.axis);
            Assert.Same(twin.GetComponent<Rigidbody>(), joint.connectedBody);
        }
    }

    [Fact]
    public void ARingOrABarThrowsANodeUpwardAndNothingElseDoes()
    {
        Click(400, 300);
        Play(1);
        // The node at vertex (1, 0, 0): its twin and the surface have entered it already.
        Rigidbody node = Tagged("Main Spheres")[0].transform.GetChild(5).GetComponent<Rigidbody>();
        Near(new Vector3(0, 0, 0), node.velocity);
        SphereCollider ring = Tagged("Sphere Collider Expansion")[0].GetComponent<SphereCollider>();
        float radius;
        // Frame checks triggers before it runs Update, so the radius kept from before the frame is
        // the one the overlap was tested with when the velocity first turns nonzero.
        do
        {
            radius = ring.radius;
            Play(1);
        }
        while(node.velocity.y == 0);
        // For a kept radius of 0.9, the node must rise at 1 / 1.0 = 1. Fifteen frames later the
        // speed must read 2 / 1.1, about 1.82.
        Near(new Vector3(0, 1 / (radius + 0.1f), 0), node.velocity);
        Play(15);
        Near(new Vector3(0, 2 / 1.1f, 0), node.velocity);
    }

    [Fact]
    public void TheBallRemovesTheDestroyerAndItsTargetAndNothingElseDoes()
    {
        // The ring template is placed on the destroyer. The destroyer must survive twenty frames,
        // then be gone within ten more.
        scene.ring.transform.position = scene.destroyer.transform.position;
        Play(20);
        Assert.True(Program.Stands(scene.destroyer));
        Play(10);
        Assert.False(Program.Stands(scene.destroyer));
        Assert.False(Program.Stands(scene.spawner));
        Assert.Empty(Tagged("Box Collider Expansion"));
    }
}
