using System;
using System.Globalization;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Plays the engine's part: loads a small scene in code, as the engine would from the scene file, sets
/// the fields the scripts read, sends the engine's messages and runs frames.
/// </summary>
public class SimulatorScene
{
    /// <summary>
    /// The field is square, this far from its centre to each edge; a robot beyond an edge falls.
    /// </summary>
    private const float FieldHalfSize = 50f;
    private const float FallSpeed = 10f;
    private const float FrameTime = 0.02f;

    public readonly RobotMovement robot;
    private readonly UIController ui;
    public readonly Renderer field;
    // Bounce, Barrel, Slalom and Circuit.
    public readonly GameObject[] courses = new GameObject[4];
    public readonly Material[] materials = new Material[4];
    // Default, bird and FPV.
    public readonly Camera[] cameras = new Camera[3];
    public readonly GameObject pauseMenu;
    // Settings, Drive and Map.
    public readonly GameObject[] pages = new GameObject[3];
    public readonly TextMeshProUGUI speedLabel;
    public readonly TextMeshProUGUI turnLabel;

    public SimulatorScene()
    {
        GameObject.LoadEmptyScene();
        Time.unscaledDeltaTime = FrameTime;

        robot = new GameObject("Robot").AddComponent<RobotMovement>();
        field = new GameObject("Field").AddComponent<Renderer>();
        robot.fieldObject = field.gameObject;
        string[] courseNames = { "Bounce", "Barrel", "Slalom", "Circuit" };
        for (int i = 0; i < courses.Length; i++)
        {
            courses[i] = new GameObject(courseNames[i] + "Cones");
            materials[i] = new Material();
            Serialize(robot, courseNames[i].ToLower() + "Cones", courses[i]);
            Serialize(robot, courseNames[i].ToLower() + "Mat", materials[i]);
            for (int c = 0; c < 3; c++)
            {
                GameObject cone = new GameObject("Cone");
                cone.AddComponent<Rigidbody>();
                cone.transform.position = new Vector3(10f * c - 10f, 0f, 10f * i + 10f);
                cone.transform.SetParent(courses[i].transform);
            }
        }
        string[] cameraNames = { "defaultCam", "birdCam", "fpvCam" };
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i] = new GameObject(cameraNames[i]).AddComponent<Camera>();
            Serialize(robot, cameraNames[i], cameras[i]);
        }

        ui = new GameObject("Canvas").AddComponent<UIController>();
        pauseMenu = new GameObject("PauseMenu");
        ui.pauseMenuUI = pauseMenu;
        string[] pageNames = { "SettingsPage", "DrivePage", "MapPage" };
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i] = new GameObject(pageNames[i]);
            Serialize(ui, pageNames[i], pages[i]);
        }
        speedLabel = new GameObject("SpeedLabel").AddComponent<TextMeshProUGUI>();
        turnLabel = new GameObject("TurnLabel").AddComponent<TextMeshProUGUI>();
        Serialize(ui, "speedLabel", speedLabel.gameObject);
        Serialize(ui, "turnLabel", turnLabel.gameObject);

        foreach (MonoBehaviour behaviour in new MonoBehaviour[] { robot, ui })
        {
            Send(behaviour, "Awake");
            Send(behaviour, "OnEnable");
        }
        Send(robot, "Start");
        Send(ui, "Start");
    }

    /// <summary>
    /// Sets a field by name, public or [SerializeField] private, as the engine's loader does.
    /// </summary>
    private static void Serialize(MonoBehaviour behaviour, string fieldName, object value)
    {
        behaviour.GetType().GetField(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(behaviour, value);
    }

    private static void Send(MonoBehaviour behaviour, string message)
    {
        behaviour.GetType().GetMethod(message, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(behaviour, null);
    }

    private void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Fall();
            Send(robot, "Update");
            Send(ui, "Update");
        }
    }

    /// <summary>
    /// The physics engine's one part that a job needs: a robot beyond the field's edge falls.
    /// </summary>
    private void Fall()
    {
        Vector3 position = robot.transform.position;
        if (Math.Abs(position.x) > FieldHalfSize || Math.Abs(position.z) > FieldHalfSize)
        {
            robot.transform.position += new Vector3(0f, -FallSpeed, 0f) * Time.deltaTime;
        }
    }

    /// <summary>
    /// Takes a control path and its value, "frames N", or the name of a public method of RobotMovement
    /// or UIController, with a number for a slider.
    /// </summary>
    public void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        if (words[0].StartsWith("<"))
        {
            InputAction.SetControl(words[0], float.Parse(words[1], CultureInfo.InvariantCulture));
        }
        else if (words[0] == "frames")
        {
            Frames(int.Parse(words[1]));
        }
        else
        {
            MonoBehaviour target = typeof(RobotMovement).GetMethod(words[0]) != null ? robot : ui;
            MethodInfo method = target.GetType().GetMethod(words[0]);
            if (method == null)
            {
                Console.WriteLine("Unknown: " + words[0]);
                return;
            }
            method.Invoke(target, words.Length > 1 ? new object[] { float.Parse(words[1], CultureInfo.InvariantCulture) } : null);
        }
    }

    /// <summary>
    /// Degrees clockwise from +z, seen from above, from 0 to 360.
    /// </summary>
    public float Heading()
    {
        Vector3 forward = robot.transform.forward;
        float degrees = MathF.Atan2(forward.x, forward.z) * 180f / MathF.PI;
        return degrees < 0f ? degrees + 360f : degrees;
    }

    /// <summary>
    /// One line of what the screen shows.
    /// </summary>
    public string Screen()
    {
        Vector3 position = robot.transform.position;
        return string.Format(CultureInfo.InvariantCulture,
            "robot ({0:0.##}, {1:0.##}, {2:0.##}) heading {3:0.#} | {4} | {5} | {6}, menu {7} | {8} | speed {9} turn {10}",
            position.x, position.y, position.z, Heading(),
            Array.Find(courses, c => c.activeSelf).name,
            Array.Find(cameras, c => c.enabled).gameObject.name,
            UIController.GameIsPaused ? "paused" : "running",
            pauseMenu.activeSelf ? "shown" : "hidden",
            Array.Find(pages, p => p.activeSelf).name,
            speedLabel.text, turnLabel.text);
    }
}
