/*
 * Tests four components by building bare objects in code, advancing the host with Play's Run
 * commands and checking what they change. Each test makes its own objects in a fresh save folder
 * from Play's constructor, and Play's Dispose resets timeScale, so the tenfold clock in the sky
 * test stays in that test.
 */
using System.Reflection;
using Aubergine;
using UnityEngine;
using Xunit;

/// <summary>Components that the two scenes don't hold, put on objects as a scene would.</summary>
public class PartsTests : Play
{
    /// <summary>
    /// Tagging it MainCamera is what lets Camera.main return this camera, which the sky and
    /// black-and-white tests read.
    /// </summary>
    static GameObject MainCamera()
    {
        var view = new GameObject("View");
        view.tag = "MainCamera";
        view.AddComponent<Camera>();
        return view;
    }

    [Fact]
    public void Job18_SkyBlendsNightMorningDayInTurn()
    {
        MainCamera();
        new GameObject("Sea").AddComponent<Sea>().transform.position = new Vector3(0, -5, 0);
        new GameObject("Sky").AddComponent<SkyManager>();
        // Run waits in real time, so at timeScale 10 each wait of 0.02 moves about 0.2 seconds of
        // game time.
        Time.timeScale = 10;
        Run("wait 0.05");
        Assert.Equal(Color.black, Camera.main.backgroundColor);
        // The loops stop once red reaches 0.5 (morning) and then once blue does (day), and the
        // caps of 200 and 300 rounds make a stalled sky fail instead of hang.
        for (int i = 0; i < 200 && Camera.main.backgroundColor.r < 0.5f; i++) Run("wait 0.02");
        Assert.Equal(0, Camera.main.backgroundColor.b);
        for (int i = 0; i < 300 && Camera.main.backgroundColor.b < 0.5f; i++) Run("wait 0.02");
        Assert.True(Camera.main.backgroundColor.b >= 0.5f);
        Assert.Equal(Camera.main.backgroundColor, RenderSettings.fogColor);
    }

    [Fact]
    public void Job19_MoverFallsToTheGroundMovesAlongItsYawAndJumps()
    {
        var ground = new GameObject("Ground");
        ground.tag = "Terrain";
        ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
        var body = new GameObject("Body");
        body.transform.position = new Vector3(0, 30, 0);
        MovementController mover = body.AddComponent<MovementController>();
        Run("wait 2.5");
        // The one-unit box sits at the origin, so its top is at y 0.5, below this range.
        Assert.InRange(body.transform.position.y, 1.2f, 1.5f);
        // A yaw of 90 must move the body along +x only, as the z check below requires.
        mover.XRot = 90;
        mover.MOVING_FORWARDS = true;
        Run("wait 0.2");
        Assert.True(body.transform.position.x > 0.5f);
        Assert.Equal(0, body.transform.position.z, 2);
        float height = body.transform.position.y;
        mover.Jump();
        Run("wait 0.1");
        Assert.True(body.transform.position.y > height + 0.3f);
    }

    [Fact]
    public void Job20_BlackAndWhiteSetsItsThresholdEachFrame()
    {
        PP_BlackAndWhite effect = MainCamera().AddComponent<PP_BlackAndWhite>();
        Run("wait 0.02");
        // The material property is non-public on PostProcessBase, so it is read by reflection.
        var material = (Material)typeof(PostProcessBase).GetProperty("material", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(effect);
        Assert.Equal("Hidden/Aubergine/ImageEffects/BlackAndWhite", effect.shader.name);
        Assert.Equal(0.5f, material.GetFloat("_Threshold"));
        effect.threshold = 0.8f;
        Run("wait 0.02");
        Assert.Equal(0.8f, material.GetFloat("_Threshold"));
    }

    [Fact]
    public void Job21_ViewportFitsBetweenItsMarkers()
    {
        var source = new GameObject("Source").AddComponent<Camera>();
        var view = new GameObject("Viewport");
        UIViewport viewport = view.AddComponent<UIViewport>();
        viewport.sourceCamera = source;
        viewport.fullSize = 2;
        viewport.topLeft = new GameObject("Top Left").transform;
        viewport.topLeft.position = new Vector3(-2, 1, 10);
        viewport.bottomRight = new GameObject("Bottom Right").transform;
        viewport.bottomRight.position = new Vector3(2, -1, 10);
        Run("wait 0.02");
        Rect rect = view.GetComponent<Camera>().rect;
        // The markers are mirrored around the origin at depth 10, so the rect must be centred on
        // 0.5, 0.5.
        Assert.Equal(0.5f, rect.x + rect.width / 2, 3);
        Assert.Equal(0.5f, rect.y + rect.height / 2, 3);
        Assert.InRange(rect.width, 0.1f, 0.3f);
        Assert.Equal(2 * rect.height, view.GetComponent<Camera>().orthographicSize, 4);
    }
}
