/*
 * Gives every test class a fresh engine and helpers that build objects and feed input. The
 * constructor, which xUnit runs again for each test, resets PlayerLoop, sends console output to a
 * StringWriter that Printed reads, sets the platform, build order and Level1 as the loaded scene,
 * and clears the game's static pause and lift flags. Mouse, Click, Touches and Key each set Input
 * and run PlayerLoop.Frame, so each call is one or two whole frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's part for the tests: a fresh engine, the game's build order, buttons in front
/// of a camera at the origin, and mouse clicks aimed at them through the frame loop.</summary>
public abstract class Host
{
    /// <summary>
    /// Captures both console streams so tests can search what the game printed.
    /// </summary>
    protected readonly StringWriter output = new StringWriter();

    protected Host()
    {
        // The engine classes keep their state in static fields, so each test must start by
        // clearing them; that shared state is also why the assembly turns off parallel test runs.
        PlayerLoop.Reset();
        Console.SetOut(output);
        Console.SetError(output);
        Application.platform = RuntimePlatform.WindowsEditor;
        Application.sceneBuilder = null;
        // Each scene's index is its place here, e.g. Level1 is 2 and Level5 is 6.
        Application.levels = new[] { "MenuScene", "LevelsScene", "Level1", "Level2", "Level3", "Level4", "Level5",
            "Level6", "Level7", "Level8", "Level9", "Level10", "MainMenu", "3" };
        // Loads Level1 with no sceneBuilder, so the scene starts empty and loadedLevel is 2.
        Application.Load("Level1");
        // These static flags belong to the game's scripts and carry over from one test to the next
        // unless cleared here.
        GAMEStates.ispauseActive = Uiscript.ispause = Uiscript.islift = Uiscript.nolift = CarController.pause = false;
    }

    protected string Printed => output.ToString();

    protected static T Add<T>(string name, params Type[] more) where T : Component
    {
        var g = new GameObject(name, more);
        // Reuses a T that the GameObject constructor already created from more, so passing T in
        // more does not give two.
        return g.GetComponent<T>() ?? g.AddComponent<T>();
    }

    protected static GameObject Go(string name, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    /// <summary>A sprite button with a 50-unit box, 10 units in front of a camera at the origin.</summary>
    protected static GameObject Button(string name, float x, float y = 0)
    {
        var g = new GameObject(name, typeof(BoxCollider), typeof(SpriteRenderer));
        // z of 10 puts the button in front of a camera at the origin; x and y match the screen
        // point Mouse and Finger aim at.
        g.transform.position = new Vector3(x, y, 10);
        g.GetComponent<BoxCollider>().size = new Vector3(50, 50, 1);
        return g;
    }

    protected static BoxCollider Box(string name, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
    {
        var b = Add<BoxCollider>(name);
        b.tag = tag;
        b.transform.position = new Vector3(x, y, z);
        return b;
    }

    protected static Color Tint(GameObject g) => g.GetComponent<SpriteRenderer>().color;

    /// <summary>
    /// Moves the pointer onto the object's x and y, sets button 0 and runs one frame; a press or
    /// release that matches the current state makes no edge.
    /// </summary>
    protected static void Mouse(GameObject at, bool pressed)
    {
        Input.mousePosition = new Vector3(at.transform.position.x, at.transform.position.y, 0);
        Input.SetMouseButton(0, pressed);
        PlayerLoop.Frame();
    }

    protected static void Click(GameObject button)
    {
        Mouse(button, true);
        Mouse(button, false);
    }

    protected static void Touches(params Touch[] touches)
    {
        // The array stays in Input after the frame, so later frames see the same fingers until it
        // is replaced.
        Input.touches = touches;
        PlayerLoop.Frame();
    }

    protected static Touch Finger(int id, float x, float y, TouchPhase phase) =>
        new Touch { fingerId = id, position = new Vector2(x, y), phase = phase };

    protected static Touch Finger(int id, GameObject at, TouchPhase phase) => Finger(id, at.transform.position.x, at.transform.position.y, phase);

    /// <summary>
    /// Names the objects name0, name1 and so on, each with the given components.
    /// </summary>
    protected static Transform[] Transforms(string name, int count, params Type[] components) =>
        Enumerable.Range(0, count).Select(i => new GameObject(name + i, components).transform).ToArray();

    /// <summary>The rotation in degrees of what OnGUI drew, about the drawn rectangle's centre.</summary>
    protected static float DrawnAngle()
    {
        // Single fails unless OnGUI drew exactly one texture this frame.
        var (rect, _, matrix) = Assert.Single(GUI.drawn);
        // Maps the rect centre and a point one unit to its right through the draw matrix; the
        // direction between them is the rotation, e.g. the identity matrix gives 0.
        Vector3 c = rect.center, p = matrix.MultiplyPoint(c + new Vector3(1, 0, 0)) - matrix.MultiplyPoint(c);
        // Atan2 gives a result from -180 to 180, so a turn of 270 reads as -90.
        return Mathf.Atan2(p.y, p.x) * Mathf.Rad2Deg;
    }

    protected static void Key(string name)
    {
        // Pressed in one frame and released in the next, so GetKeyDown and GetKeyUp each see their
        // edge.
        Input.SetKey(name, true);
        PlayerLoop.Frame();
        Input.SetKey(name, false);
        PlayerLoop.Frame();
    }
}
