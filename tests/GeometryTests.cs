/*
 * Checks texture slicing, the quad PlaneSimple builds along with its helpers, Object2d's edges,
 * aiming rays from the main camera, and the sine-move and countdown helpers. Each pixel's colour
 * encodes its own coordinates, so a copied pixel shows where it came from. Meshes and positions
 * are compared exactly against values worked out by hand.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GeometryTests : GameTest
{
    static Color Pixel(int x, int y)
    {
        // x and y become red and green in tenths, so Pixel(3, 2) is (0.3, 0.2, 0).
        return new Color(x / 10f, y / 10f, 0);
    }

    [Fact]
    public void SubTexturesCopyThePixelsFromTheBottomLeftTileByTileRowsUpward()
    {
        Texture2D source = new Texture2D(5, 3);
        for (int x = 0; x < 5; x++)
        {
            for (int y = 0; y < 3; y++)
            {
                source.SetPixel(x, y, Pixel(x, y));
            }
        }
        // Extracting at x 1, y 2 with width 2 and height 1 yields the top row's pixels at x 1 and
        // 2, so y counts from the bottom.
        Assert.Equal(new[] { Pixel(1, 2), Pixel(2, 2) }, GraphicsUtils.ExtractSubTexture(source, 1, 2, 2, 1).GetPixels(0, 0, 2, 1));

        // The expected pixels of the four 1×1 tiles sit at (0,0), (3,0), (0,2) and (3,2): the
        // bottom row first, then the row above.
        List<Texture2D> tiles = GraphicsUtils.ExtractTiledSubTextures(source, 0, 0, 2, 1, 1, 1, 2, 2);
        Assert.Equal(new[] { Pixel(0, 0), Pixel(3, 0), Pixel(0, 2), Pixel(3, 2) }, tiles.ConvertAll(tile => tile.GetPixels(0, 0, 1, 1)[0]));
    }

    [Fact]
    public void PlaneSimpleBuildsAQuadHangingFromItsTopLeftFacingMinusZ()
    {
        GameObject go = new GameObject("Plane");
        go.AddComponent<Renderer>();
        PlaneSimple plane = go.AddComponent<PlaneSimple>();
        Material material = new Material("Wall") { mainTexture = new Texture2D(200, 100) };
        // At 0.01 units per pixel the 200×100 texture gives a 2×1 quad. Its vertices run from the
        // origin at the top-left down to y = -1, every normal points along -Z, and the object
        // moves to the given position.
        plane.Initialize(new Vector3(1, 2, 3), material, 0.01f);
        Mesh mesh = go.GetComponent<MeshFilter>().mesh;
        Assert.Equal(new[] { new Vector3(0, -1, 0), new Vector3(2, -1, 0), Vector3.zero, new Vector3(2, 0, 0) }, mesh.vertices);
        Assert.Equal(new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) }, mesh.uv);
        Assert.Equal(new[] { 0, 2, 1, 2, 3, 1 }, mesh.triangles);
        Assert.All(mesh.normals, normal => Assert.Equal(new Vector3(0, 0, -1), normal));
        Assert.Equal(new Vector3(1, 2, 3), go.transform.position);
        Assert.Same(material, go.renderer.sharedMaterial);

        Host.Assets["Materials/Floor"] = new Material("Floor");
        // The material is looked up by path in Host.Assets, and an unknown path leaves the
        // renderer with no material.
        plane.SetMaterial("Materials/Floor");
        Assert.Same(Host.Assets["Materials/Floor"], go.renderer.sharedMaterial);
        plane.SetMaterial("Materials/None");
        Assert.Null(go.renderer.sharedMaterial);

        go.transform.position = new Vector3(4, 5, 6);
        // The size is given directly here, so a 3×2 plane puts vertex 1 at (3, -2, 0).
        GraphicsUtils.InitializePlaneWithin(go, new Vector2(3, 2), material);
        Assert.Equal(new Vector3(3, -2, 0), go.GetComponent<MeshFilter>().mesh.vertices[1]);
        Assert.Same(material, go.renderer.sharedMaterial);
        GraphicsUtils.SetMaterialAtPlaneWithin(go, null);
        Assert.Null(go.renderer.sharedMaterial);
        GameObject bare = new GameObject("Bare");
        // On an object with no PlaneSimple, both helpers log the same not-found line instead of
        // throwing, so the line is counted twice.
        GraphicsUtils.InitializePlaneWithin(bare, Vector2.zero, material);
        GraphicsUtils.SetMaterialAtPlaneWithin(bare, material);
        Assert.Equal(2, Host.Log.FindAll(line => line == "SimplePlane was not found at: Bare").Count);
    }

    [Fact]
    public void Object2dHangsFromItsTopLeft()
    {
        Object2d box = new GameObject("Box").AddComponent<Object2d>();
        box.transform.position = new Vector3(2, 10, 0);
        box.Size = new Vector2(4, 6);
        // Hanging from (2, 10) with size 4×6 gives right 6 and bottom 4. The centre (4, 7) lies
        // halfway between.
        Assert.Equal(new[] { 2f, 6f, 10f, 4f }, new[] { box.Left, box.Right, box.Top, box.Bottom });
        Assert.Equal(new Vector3(4, 7, 0), box.Center);
    }

    [Fact]
    public void AimingThroughTheScreenCentreOfACameraLookingDownHitsTheGroundBelowIt()
    {
        GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(2, 10, 3);
        // Pitched 90 degrees, the camera at (2, 10, 3) looks straight down. The ray through the
        // screen centre therefore meets the plane y = 0 at (2, 0, 3), and both utility classes
        // must agree.
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        Vector3 centre = new Vector3(400, 240, 0);
        Assert.Equal(new Vector3(2, 0, 3), GameUtils.GetAimToWorldPoint(Vector3.up, Vector3.zero, centre));
        Assert.Equal(new Vector3(2, 0, 3), GeneralUtils.GetAimToWorldPoint(Vector3.up, Vector3.zero, centre));
        // A wall along the ray is never entered, and a floor above the camera lies behind it.
        Assert.Equal(Vector3.zero, GameUtils.GetAimToWorldPoint(new Vector3(1, 0, 0), new Vector3(2, 0, 0), centre));
        Assert.Equal(Vector3.zero, GeneralUtils.GetAimToWorldPoint(Vector3.up, new Vector3(0, 20, 0), centre));
    }

    [Fact]
    public void SinMovesOffsetOneAxisFromTheBaseAndTheCountdownFiresOnceOnCrossingZero()
    {
        GameObject target = new GameObject("Target");
        Vector3 start = new Vector3(1, 2, 3);
        // A quarter period at one second puts the sine at its peak.
        Host.Frame(1);
        // Each helper adds the peak offset of 2 to its own axis only: y, then x, then z, with the
        // other axes left at the base.
        GeneralUtils.SinMoveVertical(target, start, Mathf.PI / 2, 2);
        Assert.Equal(new Vector3(1, 4, 3), target.transform.position);
        GeneralUtils.SinMoveHorizontal(target, start, Mathf.PI / 2, 2);
        Assert.Equal(new Vector3(3, 2, 3), target.transform.position);
        GeneralUtils.SinMoveTransversal(target, start, Mathf.PI / 2, 2);
        Assert.Equal(new Vector3(1, 2, 5), target.transform.position);

        // Counting 0.5 s down in 0.25 s frames reaches zero on the second frame. The callback
        // fires once there and stays quiet on the two frames after.
        float count = 0.5f;
        int fired = 0;
        for (int frame = 0; frame < 4; frame++)
        {
            Host.Frame(0.25f);
            GeneralUtils.DeductTimeCount(ref count, () => fired++);
            Assert.Equal(frame < 1 ? 0 : 1, fired);
        }
    }
}
