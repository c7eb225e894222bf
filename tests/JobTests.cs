/*
 * Drives a fresh SimulatorScene with the same command lines the console host reads, then checks
 * the robot's pose, the active course, camera and page, the pause state and the labels. Frames
 * last 0.02 s, so 50 frames are one second. Moves and turns are traced by hand: at full stick the
 * tests expect 40 units a second and 150 degrees a second.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts and the stand-in keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each job and the rules it rests on, each on a fresh scene of the start.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, and the scene's constructor clears the shared
    /// static state.
    /// </summary>
    private readonly SimulatorScene scene = new SimulatorScene();

    private void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            scene.Command(line);
        }
    }

    private void AssertPosition(float x, float z)
    {
        Vector3 position = scene.robot.transform.position;
        // Compares to three decimal places, which absorbs rounding in the rotation math.
        Assert.Equal(x, position.x, 3);
        Assert.Equal(z, position.z, 3);
    }

    private static void AssertOnly<T>(int index, T[] items, Func<T, bool> shown)
    {
        // True must appear only at index, and every other item must be false.
        Assert.Equal(Enumerable.Range(0, items.Length).Select(i => i == index), items.Select(shown));
    }

    [Fact]
    public void ArcadeDriveMovesAlongForwardAndDampsTurnOnlyWhileThrottling()
    {
        Run("<Gamepad>/rightStick/x 1", "frames 30");
        // 30 frames turning at 150 degrees a second give 90 degrees, and no throttle leaves the
        // robot in place.
        Assert.Equal(90f, scene.Heading(), 2);
        AssertPosition(0f, 0f);

        Run("<Gamepad>/rightStick/x 0", "<Gamepad>/leftStick/y 1", "frames 50");
        // At heading 90 forward is +x, so one second at 40 units a second reaches (40, 0).
        AssertPosition(40f, 0f);

        Run("<Gamepad>/rightStick/x 1", "frames 50");
        // From 90 to 165 is only 75 degrees in a second, half the rate without throttle.
        Assert.Equal(165f, scene.Heading(), 2);
    }

    [Fact]
    public void TankDriveTurnsByTheDifferenceAndMovesByTheMean()
    {
        Run("SetTank", "<Gamepad>/leftStick/y 1", "<Gamepad>/rightStick/y -1", "frames 50");
        // Opposite sticks give a mean of zero and a turn to 300 degrees, that is -60 in one
        // second.
        Assert.Equal(300f, scene.Heading(), 2);
        AssertPosition(0f, 0f);

        Run("<Gamepad>/rightStick/y 1", "frames 50");
        Assert.Equal(300f, scene.Heading(), 2);
        // Equal sticks move along heading 300, whose forward is (-0.866, 0.5): 40 units give
        // (-34.641, 20).
        AssertPosition(-34.641f, 20f);
    }

    [Fact]
    public void MecanumDriveAddsForwardStrafeAndTurn()
    {
        Run("SetMecanum", "<Gamepad>/rightStick/x 1", "frames 30");
        Assert.Equal(90f, scene.Heading(), 2);

        Run("<Gamepad>/rightStick/x 0", "<Gamepad>/leftStick/y 1", "<Gamepad>/leftStick/x 1", "frames 50");
        // At heading 90, forward is +x and right is -z, so full forward plus full strafe give (40,
        // -40).
        AssertPosition(40f, -40f);
    }

    [Fact]
    public void CourseChoiceActivatesOneConeSetAndItsFieldMaterial()
    {
        string[] buttons = { "SetBounce", "SetBarrel", "SetSlalom", "SetCircuit" };
        AssertOnly(0, scene.courses, c => c.activeSelf);
        Assert.Same(scene.materials[0], scene.field.material);
        // Counting down from 3 makes each press a change from the course before it.
        for (int i = 3; i >= 0; i--)
        {
            Run(buttons[i]);
            AssertOnly(i, scene.courses, c => c.activeSelf);
            Assert.Same(scene.materials[i], scene.field.material);
        }
    }

    [Fact]
    public void CameraChoiceEnablesOneCamera()
    {
        string[] buttons = { "SetDefaultCam", "SetBirdCam", "SetFPVCam" };
        // The bird camera starts enabled, and the order 0, 2, 1 makes each press a change.
        AssertOnly(1, scene.cameras, c => c.enabled);
        foreach (int i in new[] { 0, 2, 1 })
        {
            Run(buttons[i]);
            AssertOnly(i, scene.cameras, c => c.enabled);
        }
    }

    [Fact]
    public void FallResetsTheRobotAndTheActiveCoursesConesByIndex()
    {
        Run("SetBarrel");
        // The second Barrel cone is placed at (0, 0, 20).
        Transform cone = scene.courses[1].transform.GetChild(1);
        // Knocked over, as a collision would.
        cone.position = new Vector3(3f, -20f, 7f);
        cone.Rotate(90f, 0f, 0f);

        // Ten frames turn the robot to 30 degrees; 80 frames at 40 units a second carry it about
        // 55.4 along z, past the edge at 50, so it starts to fall.
        Run("SetBounce", "SetBarrel", "<Gamepad>/rightStick/x 1", "frames 10", "<Gamepad>/rightStick/x 0", "<Gamepad>/leftStick/y 1", "frames 80");
        Assert.True(scene.robot.transform.position.y < 0f);
        Run("<Gamepad>/leftStick/y 0", "frames 50");

        AssertPosition(0f, 0f);
        Assert.Equal(0f, scene.robot.transform.position.y);
        Assert.Equal(0f, scene.Heading());
        // The cone must return to its placed position and upright rotation and must not stay
        // kinematic.
        Assert.Equal(new Vector3(0f, 0f, 20f), cone.position);
        Assert.Equal(1f, cone.forward.z, 3);
        Assert.False(cone.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void EscapeTogglesPauseWhichFreezesTheRobot()
    {
        Run("<Keyboard>/escape 1");
        // One press is expected to leave the game running with the menu hidden; only the second
        // press shows the menu.
        Assert.False(UIController.GameIsPaused);
        Assert.False(scene.pauseMenu.activeSelf);

        Run("<Keyboard>/escape 1");
        Assert.True(scene.pauseMenu.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Run("<Gamepad>/leftStick/y 1", "frames 50");
        // With time scale 0, deltaTime is 0, so the held stick moves nothing.
        AssertPosition(0f, 0f);

        Run("<Keyboard>/escape 1", "frames 50");
        // The third press resumes the game, and one second at heading 0 gives 40 along z.
        AssertPosition(0f, 40f);
    }

    [Fact]
    public void SlidersSetRoundedSpeedsShownOnlyWhilePaused()
    {
        Run("SetSpeed 55.6", "SetTurn 99.4", "frames 1");
        // The labels show the rounded values: 55.6 gives 56 and 99.4 gives 99.
        Assert.Equal("56", scene.speedLabel.text);
        Assert.Equal("99", scene.turnLabel.text);

        Run("<Keyboard>/escape 1", "SetSpeed 70", "frames 1");
        Assert.Equal("56", scene.speedLabel.text);

        Run("<Gamepad>/leftStick/y 1", "frames 50");
        // The speed of 70 applies even though the label stayed at 56: one second moves the robot
        // 70 units.
        AssertPosition(0f, 70f);
    }

    [Fact]
    public void MenuTabsShowOnePage()
    {
        string[] buttons = { "EnableSettingsPage", "EnableDrivePage", "EnableMapPage" };
        // The settings page starts shown, and the order 1, 2, 0 makes each press a change.
        AssertOnly(0, scene.pages, p => p.activeSelf);
        foreach (int i in new[] { 1, 2, 0 })
        {
            Run(buttons[i]);
            AssertOnly(i, scene.pages, p => p.activeSelf);
        }
    }
}
