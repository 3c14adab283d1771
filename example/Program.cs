// The start: builds in code the scene that Unity would load, then plays typed input through the
// stand-in's player loop, one line a step, and prints what happened.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the objects that Build creates, so the input loop and Print can reach them later. Build
/// empties the player loop and then creates three templates far below the play area, a camera rig,
/// a click surface, a pulse spawner, a destroyer with a moving ball, and a GameMaster. Main must
/// call Build before reading input. For each line, Main resets the held input, applies the named
/// keys and mouse actions, runs the given number of 0.1 s frames and prints the results. Print
/// finds rings, bars and node sets by tag, and Stands checks the destroyer and spawner the same
/// way.
/// </summary>
public class Scene
{
    /// <summary>
    /// node, ring and bar are templates that Build hands to components; the other fields are live
    /// scene objects.
    /// </summary>
    public GameObject rig, camera, surface, node, ring, bar, spawner, destroyer, ball;
}

public static class Program
{
    public static Scene Build()
    {
        PlayerLoop.Clear();
        Scene scene = new Scene();

        // Templates, away from the play area.
        scene.node = Make(0, -100, 0);
        scene.node.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        scene.node.AddComponent<SphereCollider>();
        scene.node.AddComponent<Rigidbody>();
        scene.node.AddComponent<SpringJoint>();
        scene.node.AddComponent<MeshFilter>();
        scene.node.AddComponent<MeshRenderer>();
        scene.node.AddComponent<vertexDisplace>();
        // The "Prime" tags keep these templates out of Print, whose searches use the same tags
        // without that prefix.
        scene.ring = Make(0, -100, 10, "Prime Sphere Collider Expansion");
        scene.ring.AddComponent<SphereCollider>();
        scene.ring.AddComponent<SphereColliderExpansion>();
        scene.bar = Make(0, -100, 20, "Prime Box Collider Expansion");
        scene.bar.transform.localScale = new Vector3(40, 1, 1);
        scene.bar.AddComponent<BoxCollider>();
        scene.bar.AddComponent<BoxColliderExpansion>();

        // The rig 5 units above the surface; its child 0 is the camera, looking straight down.
        scene.rig = Make(0, 5, 0);
        // The ring template is given to cameraLook as its sphereMesh.
        scene.rig.AddComponent<cameraLook>().sphereMesh = scene.ring;
        scene.camera = Make(0, 5, 0, "MainCamera");
        scene.camera.AddComponent<Camera>();
        // Turning 90 degrees about world X points the camera's forward from (0,0,1) to (0,-1,0).
        // SetParent then keeps this world pose by default, and as the rig's only child the camera
        // becomes child 0.
        scene.camera.transform.Rotate(90, 0, 0, Space.World);
        scene.camera.transform.SetParent(scene.rig.transform);

        // The click surface on layer 10; its mesh is a 3 by 3 grid, one unit apart once scaled.
        scene.surface = Make(0, 0, 0);
        scene.surface.layer = 10;
        scene.surface.transform.localScale = new Vector3(6, 0.1f, 6);
        scene.surface.AddComponent<BoxCollider>();
        // Vertex i has x = (i%3-1)/6 and z = (i/3-1)/6. For i=0 that is (-1/6,0,-1/6), which the
        // scale of 6 turns into (-1,0,-1). i=4 gives (0,0,0) and i=8 gives (1,0,1).
        scene.surface.AddComponent<MeshFilter>().mesh = new Mesh { vertices = Enumerable.Range(0, 9).Select(i => new Vector3((i % 3 - 1) / 6f, 0, (i / 3 - 1) / 6f)).ToArray() };
        scene.surface.AddComponent<Grid>().mySphere = scene.node;
        scene.surface.AddComponent<createGrid>();

        // Below the surface: each pulse's bar reaches the nodes after about 1.5 s.
        scene.spawner = Make(0, -15, 0);
        scene.spawner.AddComponent<SpawnBoxCollider>().rectMesh = scene.bar;

        // The ball enters the destroyer after about 2.5 s.
        scene.destroyer = Make(10, 0, 0);
        scene.destroyer.AddComponent<BoxCollider>();
        scene.destroyer.AddComponent<SpawnDestroyer>().DestroyTarget = scene.spawner;
        scene.ball = Make(10, 0, -6, "The Ball");
        scene.ball.AddComponent<SphereCollider>();
        // The ball starts 6 units from the destroyer along z and moves at 2 units per second
        // toward it.
        scene.ball.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 2);

        new GameObject().AddComponent<GameMaster>();
        return scene;
    }

    /// <summary>
    /// Tags default to "Untagged". The position is set in world space.
    /// </summary>
    private static GameObject Make(float x, float y, float z, string tag = "Untagged")
    {
        GameObject made = new GameObject();
        made.tag = tag;
        made.transform.position = new Vector3(x, y, z);
        return made;
    }

    /// <summary>
    /// An object counts as standing only while a search by its own tag still returns it. Print
    /// reports this as "stands" or "gone".
    /// </summary>
    public static bool Stands(GameObject gameObject) => GameObject.FindGameObjectsWithTag(gameObject.tag).Contains(gameObject);

    // Each line: a count of frames of 0.1 s, then W A S D Q E Z C held, "click X Y", "drag DX" or "middle".
    public static void Main()
    {
        Scene scene = Build();
        string line;
        while((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A blank line or one whose first word is not an integer is skipped. On an empty array
            // FirstOrDefault gives null, which TryParse rejects.
            if(!int.TryParse(words.FirstOrDefault(), out int frames)) continue;
            // Keys, held buttons and mouseX are reset on every line, so they stay held only for
            // that line's frames. buttonsDown is not cleared here.
            Input.keys.Clear();
            Input.buttons.Clear();
            Input.mouseX = 0;
            for(int i = 1; i < words.Length; i++)
            {
                if(words[i] == "click")
                {
                    // "click" consumes the next two words as the screen X and Y, so "3 click 400
                    // 300" clicks once and then runs 3 frames.
                    Input.mousePosition = new Vector3(float.Parse(words[++i]), float.Parse(words[++i]), 0);
                    Input.buttonsDown.Add(0);
                }
                else if(words[i] == "drag")
                {
                    // "drag" holds button 1 and takes the next word as the horizontal mouse
                    // movement.
                    Input.buttons.Add(1);
                    Input.mouseX = float.Parse(words[++i]);
                }
                else if(words[i] == "middle") Input.buttonsDown.Add(2);
                else foreach(char key in words[i]) Input.keys.Add(Enum.Parse<KeyCode>(key.ToString(), true));
            }
            // Each frame is 0.1 s, so a count of 10 advances one second.
            for(; frames > 0; frames--) PlayerLoop.Frame(0.1f);
            Print(scene);
        }
    }

    private static void Print(Scene scene)
    {
        Transform rig = scene.rig.transform;
        Camera camera = scene.camera.GetComponent<Camera>();
        Console.WriteLine($"rig {rig.position} forward {rig.forward}");
        Console.WriteLine($"camera {(camera.orthographic ? "orthographic" : "perspective")} {camera.transform.position} size {camera.orthographicSize:F2}");
        foreach(GameObject ring in GameObject.FindGameObjectsWithTag("Sphere Collider Expansion"))
        {
            Console.WriteLine($"ring {ring.transform.position} radius {ring.GetComponent<SphereCollider>().radius:F2}");
        }
        foreach(GameObject bar in GameObject.FindGameObjectsWithTag("Box Collider Expansion"))
        {
            Console.WriteLine($"bar scale {bar.transform.localScale}");
        }
        foreach(GameObject nodes in GameObject.FindGameObjectsWithTag("Main Spheres"))
        {
            // Exactly nine children are read, one for each vertex of the 3 by 3 grid.
            for(int i = 0; i < 9; i++)
            {
                Transform node = nodes.transform.GetChild(i);
                Vector3 velocity = node.GetComponent<Rigidbody>().velocity;
                // Only nodes with vertical velocity are printed, which keeps the output to the
                // ones that were hit.
                if(velocity.y != 0) Console.WriteLine($"node {node.position} velocity {velocity}");
            }
        }
        Console.WriteLine($"destroyer {(Stands(scene.destroyer) ? "stands" : "gone")}, spawner {(Stands(scene.spawner) ? "stands" : "gone")}");
        Console.WriteLine();
    }
}
