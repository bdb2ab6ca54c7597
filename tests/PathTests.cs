/*
 * Builds paths from nodes and checks the data derived from them. Paths come either from level 1 or
 * from the Path helper, which starts a fresh world. The checks cover discrete sample points with
 * their step lengths and running distances, the terrain and the per-node quad mesh, moving a
 * signed distance along the path with GetShiftPosition, instant nodes and segmentMult, and adding
 * or removing nodes. The tests call CalculateDiscretePath again after every node edit before
 * reading the discrete arrays. The file also checks how the camera sizes to several screen shapes,
 * and that the water tile renders its reflection and water once per frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The level's path (nodes, the discrete path balls follow, its terrain and mesh), the camera fit
/// and the water tile.
/// </summary>
public class PathTests
{
    private static void Near(Vector2 expected, Vector2 actual)
    {
        // Compares within 1e-4 so rounding in the path maths does not fail an exact check, and
        // shows both vectors on failure.
        Assert.True(Vector2.Distance(expected, actual) < 1e-4f, "expected " + expected + ", got " + actual);
    }

    /// <summary>
    /// A path through these points on a fresh world, with its discrete path worked out.
    /// </summary>
    private static ZumaPath Path(float step, params Vector2[] points)
    {
        TestGame.Setup();
        ZumaPath path = new GameObject("Path").AddComponent<ZumaPath>();
        path.discreteStep = step;
        path.nodes = points.Select(p => new PathNode { position = p }).ToArray();
        // Sampling happens here from the nodes as they stand, so later node edits need another
        // call.
        path.CalculateDiscretePath();
        return path;
    }

    [Fact]
    public void ExampleLevelPathIsLaidTerrainedAndDrawn()
    {
        TestGame.PlayLevel(1);
        ZumaPath path = The.level.paths[0];
        Vector2[] points = path.discreteNodes;
        // Level 1's path has 11 nodes and ends at (-12, 2); the samples start and end exactly on
        // the first and last nodes.
        Assert.Equal(11, path.nodes.Length);
        Assert.Equal(new Vector2(-12f, 2f), path.nodes[10].position);
        Assert.Equal(path.nodes[0].position, points[0]);
        Assert.Equal(path.nodes[10].position, points[points.Length - 1]);
        // Nodes without tangents give straight segments, sampled by a cubic that runs at most 1.5
        // times its mean pace.
        for (int i = 1; i < points.Length; i++)
        {
            float step = Vector2.Distance(points[i - 1], points[i]);
            Assert.InRange(step, 0f, 1.5f * path.discreteStep);
            // discreteLengths[i - 1] holds the length of the step that ends at point i.
            Assert.Equal(step, path.discreteLengths[i - 1], 3);
        }
        // The running distance at the last point equals the total discrete length, and the
        // node-based length agrees with it to two places.
        Assert.Equal(path.discreteLength, path.discreteDistances[points.Length - 1], 3);
        Assert.Equal(path.length, path.discreteLength, 2);

        Ferr2DT_PathTerrain terrain = path.GetComponentInChildren<Ferr2DT_PathTerrain>();
        Assert.Equal(path.nodes.Select(n => n.position), terrain.vertices);
        // The terrain follows the node positions exactly and is drawn behind, at sorting order -1.
        Assert.Equal(-1, terrain.GetComponent<MeshRenderer>().sortingOrder);

        // A white unit quad a node, its two triangles on its own four corners; one mesh, refilled each frame.
        Mesh mesh = path.GetComponent<MeshFilter>().sharedMesh;
        Assert.Equal(4 * path.nodes.Length, mesh.vertices.Length);
        Vector2 node = path.nodes[3].position;
        // Vertex 4 × 3 + 2 = 14 is the third corner of node 3's quad, at the node plus (1, 1).
        Assert.Equal(new Vector3(node.x + 1f, node.y + 1f), mesh.vertices[4 * 3 + 2]);
        // Node 3's six triangle indices, entries 18 to 23, use only its own vertices 12 to 15.
        Assert.Equal(new[] { 12, 15, 13, 14, 13, 15 }, mesh.triangles.Skip(6 * 3).Take(6));
        Assert.All(mesh.colors, c => Assert.Equal(Color.white, c));
        EngineHost.Step();
        // After a frame the filter still holds the same mesh object, with the same number of
        // vertices.
        Assert.Same(mesh, path.GetComponent<MeshFilter>().sharedMesh);
        Assert.Equal(4 * path.nodes.Length, mesh.vertices.Length);
    }

    [Fact]
    public void CameraFitsTheDesignAreaToTheScreen()
    {
        TestGame.Start();
        Camera camera = Camera.main;
        TestGame.Do("screen 1024 768");
        // A 4:3 screen gives an orthographic size of 12 with the camera centred at y 0, and a
        // banner share of 25%.
        Assert.Equal(12f, camera.orthographicSize, 3);
        Assert.Equal(25f, CameraHelper.bannerPixelsPercent, 2);
        Assert.Equal(0f, camera.transform.position.y, 3);

        // Kept to the bottom, the design area sits low and the spare height is above it.
        camera.GetComponent<CameraHelper>().toBottom = true;
        TestGame.Do("screen 800 600");
        Assert.Equal(12f, camera.orthographicSize, 3);
        // On an 800×600 screen kept to the bottom, the size stays 12 and the camera centre rises
        // to y 3.
        Assert.Equal(3f, camera.transform.position.y, 3);

        TestGame.Do("screen 1280 720");
        // A 16:9 screen gives size 9 and a banner share of 0.
        Assert.Equal(9f, camera.orthographicSize, 3);
        Assert.Equal(0f, CameraHelper.bannerPixelsPercent, 2);
        Assert.Equal(0f, camera.transform.position.y, 3);
    }

    [Fact]
    public void WaterTileHandsEachFrameToItsReflectionAndWater()
    {
        TestGame.PlayLevel(LevelDefinitions.WaterLevel);
        PlanarReflection reflection = Object.FindObjectsOfType<PlanarReflection>().Single();
        WaterBase water = Object.FindObjectsOfType<WaterBase>().Single();
        // Counts are taken before stepping, so the check is one render each for every one of the
        // three frames.
        int reflected = reflection.renderedCount;
        int watered = water.renderedCount;
        for (int i = 0; i < 3; i++)
        {
            EngineHost.Step();
        }
        Assert.Equal(reflected + 3, reflection.renderedCount);
        Assert.Equal(watered + 3, water.renderedCount);
        Assert.Equal("WaterTile", reflection.lastTile.name);
        // The reflection and the water receive the same tile object, and both render for the main
        // camera.
        Assert.Same(water.lastTile, reflection.lastTile);
        Assert.Same(Camera.main, reflection.lastCamera);
        Assert.Same(Camera.main, water.lastCamera);
    }

    [Fact]
    public void ShiftPositionCrossesSegmentsAndClampsAtBothEnds()
    {
        // A step longer than every segment keeps the nodes as the discrete points: lengths 2, 3, 4.
        ZumaPath path = Path(10f, new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 3), new Vector2(6, 3));
        // Forward 6 from node 0: segments of length 2 and 3 cover 5, leaving 1 into segment 2,
        // which runs from (2, 3), so the point is (3, 3).
        ShiftInfo ahead = path.GetShiftPosition(0, 6f);
        Assert.Equal(2, ahead.segment);
        Assert.Equal(6f, ahead.pathDistance, 4);
        Near(new Vector2(3, 3), ahead.position);

        // Back 4 from point 2 at (2, 3): 3 back along segment 1 reaches (2, 0), and 1 more leaves
        // distance 1 into segment 0, at (1, 0).
        ShiftInfo back = path.GetShiftPosition(2, -4f);
        Assert.Equal(0, back.segment);
        Assert.Equal(1f, back.distance, 4);
        Near(new Vector2(1, 0), back.position);

        // Back 7 from point 1, which sits at distance 2, overshoots the start; the result clamps
        // to distance 0 with only begin set.
        ShiftInfo before = path.GetShiftPosition(1, -7f);
        Assert.True(before.begin && !before.end);
        Assert.Equal(0f, before.pathDistance, 4);
        Near(new Vector2(0, 0), before.position);

        // Forward 20 against a total of 9 clamps to the end: segment 2, completion 1, at (6, 3).
        ShiftInfo after = path.GetShiftPosition(0, 20f);
        Assert.True(after.end && !after.begin);
        Assert.Equal(2, after.segment);
        Assert.Equal(1f, after.pathCompletion, 4);
        Near(new Vector2(6, 3), after.position);
    }

    [Fact]
    public void InstantNodesJumpAndSegmentMultSamplesDenser()
    {
        ZumaPath path = Path(10f, new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 3), new Vector2(6, 3));
        path.nodes[1].instant = true;
        path.CalculateDiscretePath();
        // With node 1 instant, segment 1 adds nothing to the length, giving 2 + 4 = 6.
        Assert.Equal(6f, path.discreteLength, 4);
        // Distance 3 passes the 2 of segment 0, jumps from (2, 0) straight to (2, 3), and goes 1
        // further into segment 2, reaching (3, 3).
        ShiftInfo jumped = path.GetShiftPosition(0, 3f);
        Assert.Equal(2, jumped.segment);
        Assert.Equal(3f, jumped.pathDistance, 4);
        Near(new Vector2(3, 3), jumped.position);

        path = Path(1f, new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 3));
        Assert.Equal(8, path.discreteNodes.Length);
        path.nodes[0].segmentMult = 2;
        path.CalculateDiscretePath();
        // A segmentMult of 2 on node 0 samples its segment more densely, adding two points, while
        // the length stays 2 + 3 = 5.
        Assert.Equal(10, path.discreteNodes.Length);
        Assert.Equal(5f, path.discreteLength, 4);
    }

    [Fact]
    public void NodesGoBetweenTheNearestNodeAndItsNearerNeighbour()
    {
        ZumaPath path = Path(1f, new Vector2(0, 0));
        foreach (Vector2 point in new[] { new Vector2(10, 0), new Vector2(4, 1), new Vector2(9, 3) })
        {
            int closest = path.GetClosestSegment(point);
            // (10, 0) joins the lone node; (4, 1) goes between (0, 0) and (10, 0); (9, 3) lies √10
            // from (10, 0) and goes between it and (4, 1).
            path.AddNode(point, closest, path.GetClosestNeighbor(closest, point));
        }
        Assert.Equal(new[] { new Vector2(0, 0), new Vector2(4, 1), new Vector2(9, 3), new Vector2(10, 0) },
            path.nodes.Select(n => n.position));
        Assert.Equal(3, path.lengths.Length);
        // Segment lengths √17, √29 and √10 for (0, 0)→(4, 1)→(9, 3)→(10, 0).
        Assert.Equal(Mathf.Sqrt(17f) + Mathf.Sqrt(29f) + Mathf.Sqrt(10f), path.length, 3);
        // Equally near neighbours: the earlier one wins.
        Assert.Equal(0, path.GetClosestNeighbor(1, new Vector2(4.5f, 1.5f)));

        path.RemoveNode(2);
        Assert.Equal(new Vector2(10, 0), path.nodes[2].position);
        // Removing (9, 3) joins (4, 1) directly to (10, 0), a length of √37.
        Assert.Equal(Mathf.Sqrt(17f) + Mathf.Sqrt(37f), path.length, 3);

        // A tangent handle of any length: the length is taken on the curve the balls follow.
        path.nodes[1].left = new Vector2(-3f, 0f);
        // A fine step keeps the sampled curve close enough that the two lengths agree to one
        // decimal place.
        path.discreteStep = 0.05f;
        path.CalculateLength();
        path.CalculateDiscretePath();
        Assert.Equal(path.discreteLength, path.length, 1);
    }
}
