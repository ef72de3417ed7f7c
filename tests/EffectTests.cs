/*
 * Checks each effect behaviour by adding it to an object of the loaded scene, such as MoreGames,
 * Main Camera, Hurdle or Background, then letting time pass and reading back what it changed. What
 * is read back is a transform, a sprite's alpha, a material offset, a scrollbar value, a collider
 * size, raised events or GUI output. Tests whose script works with another component add that
 * component first, such as a sprite, scrollbar, nav-mesh agent or spline mover, and one test calls
 * StartPlay before dropping its script. Euler angles come back wrapped to 0–360, so turns are
 * compared through Angle. The Drag test sets mouse positions and sends the mouse messages itself
 * rather than waiting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each effect script dropped on an object of a scene, as the editor drops it.</summary>
public class EffectTests : GameTest
{
    /// <summary>
    /// xUnit makes a new instance of the class for every test, so each test starts from a freshly
    /// loaded menu scene.
    /// </summary>
    public EffectTests() => Load("menu");

    /// <summary>
    /// Adds the component to the named object, "MoreGames" unless another name is given, and
    /// returns that object's transform so the test reads results straight from it.
    /// </summary>
    static Transform Drop<T>(string on = "MoreGames") where T : Component
    {
        O(on).AddComponent<T>();
        return O(on).transform;
    }

    /// <summary>
    /// Folds a wrapped angle into (-180, 180]: 355 becomes -5 while 180 stays 180, since
    /// eulerAngles here come back in 0 to 360.
    /// </summary>
    static float Angle(float degrees) => degrees > 180f ? degrees - 360f : degrees;

    [Fact]
    public void ArrowEffectPulsesTheWidth()
    {
        var t = Drop<ArrowEffect>();
        Wait(0.24f);
        // Assert.Equal with a precision rounds both floats to that many decimals, so 0.98 passes
        // for values from about 0.975 to 0.985.
        Assert.Equal(0.98f, t.localScale.x, 2);
        Wait(0.2f);
        Assert.Equal(1f, t.localScale.x, 2);
    }

    [Fact]
    public void ButtonEffectSwingsBetweenFiveAndMinusFive()
    {
        var t = Drop<ButtonEffect>();
        Host.Step();
        // One frame in, the angle already sits at 5; 0.24 s later it has swung past zero into the
        // -5 to -4 range.
        Assert.Equal(5f, Angle(t.eulerAngles.z), 1);
        Wait(0.24f);
        Assert.InRange(Angle(t.eulerAngles.z), -5f, -4f);
    }

    [Fact]
    public void DownArrowEffectBobsDown()
    {
        var t = Drop<DownArrowEffect>();
        Wait(0.54f);
        Assert.Equal(-2.7f, t.position.y, 2);
        Wait(0.5f);
        Assert.Equal(-2.5f, t.position.y, 2);
    }

    [Fact]
    public void LeftArrowEffectNudgesRight()
    {
        var t = Drop<LeftArrowEffect>();
        Wait(0.54f);
        Assert.Equal(0.2f, t.position.x, 2);
    }

    [Fact]
    public void LoopRotateSpinsAtThirtyDegreesASecond()
    {
        var t = Drop<LoopRotate>();
        Wait(1.03f);
        Assert.Equal(-30f, Angle(t.eulerAngles.y), 1);
    }

    [Fact]
    public void RotationTiltsThenTurnsAtTwentyDegreesASecond()
    {
        var t = Drop<Rotation>();
        Wait(1.03f);
        Assert.Equal(-15f, Angle(t.eulerAngles.z), 1);
    }

    [Fact]
    public void ScaleBtnEffectGrowsWidthAndHeightOnly()
    {
        O("MoreGames").transform.localScale = new Vector3(0.5f, 0.5f, 0.7f);
        var t = Drop<ScaleBtnEffect>();
        Wait(0.54f);
        // Comparing the two-decimal text checks all three axes at once: x and y reach 1 while z
        // keeps the 0.7 set above.
        Assert.Equal("(1.00, 1.00, 0.70)", t.localScale.ToString());
    }

    [Fact]
    public void BlinkEffectHidesThenShowsTheSprite()
    {
        var sprite = O("MoreGames").AddComponent<tk2dSprite>();
        Drop<BlinkEffect>();
        Host.Step();
        Assert.Equal(0f, sprite.color.a);
        // Steps until the alpha leaves 0, for at most 33 frames, so a sprite that never reappears
        // fails the next assertion instead of hanging the test.
        for (var i = 0; i < 33 && sprite.color.a == 0f; i++) Host.Step();
        Assert.Equal(1f, sprite.color.a);
    }

    [Fact]
    public void FanRotateSpinsFortyDegreesASecond()
    {
        var t = Drop<FanRotate>();
        Wait(1f);
        Assert.Equal(40f, t.eulerAngles.x, 1);
    }

    [Fact]
    public void ScrollScriptMovesLeftThreeUnitsASecond()
    {
        var t = Drop<ScrollScript>();
        Wait(1f);
        Assert.Equal(-3f, t.position.x, 2);
    }

    [Fact]
    public void BgScrolllingScrollsTheSharedTextureAndPutsItBack()
    {
        O("Background").AddComponent<bgScrollling>().speed = 0.5f;
        Wait(3f);
        var material = C<Renderer>("Background").sharedMaterial;
        // The expected offset follows Time.time: were it 3, then 3 × 0.5 = 1.5, which wraps to
        // 0.5.
        Assert.Equal(Mathf.Repeat(Time.time * 0.5f, 1f), material.GetTextureOffset("_MainTex").x, 3);
        Assert.True(C<ParticleSystem>("collision").isPlaying && C<ParticleSystem>("partical1").isPlaying);
        Assert.Equal(50, C<Renderer>("partical1").sortingOrder);
        O("Background").SetActive(false);
        // The material is shared by everything that uses it, so the test checks its offset is back
        // at 0 once the object is deactivated.
        Assert.Equal(0f, material.GetTextureOffset("_MainTex").x);
    }

    [Fact]
    public void CameraMovementSlidesLeftAndUpForTenSeconds()
    {
        var t = Drop<CameraMovement>("Main Camera");
        Wait(10f);
        Assert.Equal(-13f, t.localPosition.x, 1);
        Assert.Equal(5.28f, t.localPosition.y, 1);
        Wait(1f);
        // A further second leaves x unchanged, which shows the slide has ended by ten seconds.
        Assert.Equal(-13f, t.localPosition.x, 1);
    }

    [Fact]
    public void CameraMovement2SlidesRightAndDownForNineSeconds()
    {
        var t = Drop<CameraMovement2>("Main Camera");
        Wait(10f);
        Assert.Equal(9f, t.localPosition.x, 1);
        Assert.Equal(-1.8f, t.localPosition.y, 1);
    }

    [Fact]
    public void FalseThisHidesItsObjectAfterFiveSeconds()
    {
        Drop<FalseThis>();
        Wait(4.9f);
        Assert.True(Active("MoreGames"));
        // Active after 4.9 s and inactive after 5.1 s, so the switch falls around the five-second
        // mark.
        Wait(0.2f);
        Assert.False(Active("MoreGames"));
    }

    [Fact]
    public void ChangeSliderValueGoesFromTopToBottom()
    {
        var bar = O("MoreGames").AddComponent<UnityEngine.UI.Scrollbar>();
        Drop<ChangeSliderValue>();
        Host.Step();
        Assert.Equal(1f, bar.value);
        Wait(1f);
        Assert.Equal(0f, bar.value);
    }

    [Fact]
    public void ChaseTargetWalksTheAgentToTheTarget()
    {
        O("MoreGames").AddComponent<UnityEngine.AI.NavMeshAgent>();
        Drop<ChaseTarget>().GetComponent<ChaseTarget>().target = O("Yes");
        Wait(1.04f);
        Assert.Equal(-6f, O("MoreGames").transform.position.y, 1);
    }

    [Fact]
    public void LookAtMovesSidewaysAndFacesTheTarget()
    {
        var t = Drop<Look_At>();
        t.GetComponent<Look_At>().target = O("Yes").transform;
        Host.Step();
        Assert.Equal(0.1f, t.position.x, 3);
        // The rotated forward axis minus the unit direction to the target comes out near zero only
        // when the object faces the target.
        var facing = t.rotation * Vector3.forward - (O("Yes").transform.position - t.position).normalized;
        Assert.True(facing.magnitude < 1e-3f);
    }

    [Fact]
    public void UpperCylinderSwingsUntilEightSecondsAndStopsTheWash()
    {
        StartPlay();
        var t = Drop<UpperCylinder>("Hurdle");
        Wait(1.03f);
        Assert.Equal(90f, t.localEulerAngles.z, 1);
        Wait(1f);
        Assert.Equal(-90f, Angle(t.localEulerAngles.z), 1);
        Wait(6f);
        // By eight seconds the wash particles under Camera are off; the readings at 11 s and 12 s
        // then show that the swing has stopped.
        Assert.False(O("Camera", "WashParticles").activeSelf);
        Wait(3f);
        var stopped = t.localEulerAngles.z;
        Wait(1f);
        Assert.Equal(stopped, t.localEulerAngles.z);
    }

    [Fact]
    public void ParkingOperNeechyBobsUpAndDown()
    {
        var t = Drop<ParkingOperNeechy>();
        Wait(0.64f);
        Assert.Equal(0.57f, t.localPosition.y, 2);
        Wait(0.6f);
        Assert.Equal(0f, t.localPosition.y, 2);
    }

    [Fact]
    public void ParkingOperNeechy2StartsBobbingAfterHalfASecond()
    {
        var t = Drop<ParkingOperNeechy2>();
        Wait(0.4f);
        // At 0.4 s the object still rests at -2.5, before the half-second start.
        Assert.Equal(-2.5f, t.localPosition.y);
        Wait(0.77f);
        Assert.InRange(t.localPosition.y, 0.5f, 0.57f);
    }

    [Fact]
    public void DragMovesAlongXWithinItsBoundsAndRaisesEvents()
    {
        var t = Drop<Drag>();
        var drag = t.GetComponent<Drag>();
        var events = "";
        drag.ActionDownEvent += () => events += "down ";
        drag.ActionMoveEvent += () => events += "move ";
        drag.ActionUpEvent += () => events += "up";
        // (640, 360) is the centre of the stub's fixed 1280 × 720 screen; 128 pixels to the left
        // gives x -1.78, and the far corner stops at the -3.7 bound.
        Host.Mouse = new Vector3(640, 360, 0);
        t.gameObject.SendMessage("OnMouseDown");
        // While the mouse is held, the collider's z size is 1.2; release sets it back to 0.2.
        Assert.Equal(1.2f, C<BoxCollider>("MoreGames").size.z);
        Host.Mouse = new Vector3(512, 360, 0);
        t.gameObject.SendMessage("OnMouseDrag");
        Assert.Equal("(-1.78, 0.00, 0.00)", t.position.ToString());
        Host.Mouse = new Vector3(0, 0, 0);
        t.gameObject.SendMessage("OnMouseDrag");
        Assert.Equal(-3.7f, t.position.x);
        t.gameObject.SendMessage("OnMouseUp");
        Assert.Equal(0.2f, C<BoxCollider>("MoreGames").size.z);
        Assert.Equal("down move move up", events);
    }

    [Fact]
    public void CameraInputDemoWaitsWithItsInfoUntilUpArrow()
    {
        O("MoreGames").AddComponent<SWS.splineMove>();
        Drop<CameraInputDemo>();
        Host.Step();
        // DrawnBy returns what OnGUI drew in the last frame, so the welcome text is on screen
        // before the key press and nothing is drawn after it.
        Assert.Contains(GUI.DrawnBy(O("MoreGames")), d => d.Contains("Welcome to this customized input example"));
        Host.Press(KeyCode.UpArrow);
        Host.Step();
        Host.Step();
        Assert.Empty(GUI.DrawnBy(O("MoreGames")));
    }
}
