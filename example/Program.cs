// The host's part, as Unity's player would play it: it gives the stand-in engine the build order,
// builds each scene in code when it loads (no scene files; blank placeholder art), runs the frame
// loop, moves the car (no physics runs here), delivers the trigger messages when objects meet, and
// plays one session from input, from the menu through Level1 to Level2 loading.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
    // The UI cameras and their buttons stand far above the world, so their rays meet only buttons.
    static readonly Vector3 ui = new Vector3(0, 10000, 0);
    /// <summary>
    /// Holds the trigger and visitor pairs already delivered. HashSet.Add returns false for a
    /// repeat, so a pair fires OnTriggerEnter only once while the two stay close. Build clears the
    /// set for each new scene.
    /// </summary>
    static readonly HashSet<(GameObject, GameObject)> met = new HashSet<(GameObject, GameObject)>();
    /// <summary>
    /// BuildLevel sets these. Until the first level is built they are null, which the Object bool
    /// conversion treats as false, so Step and Meet skip them in the menus.
    /// </summary>
    static GameObject car, stop, passenger, drop;
    static GAMEStates states;

    public static void Main()
    {
        // The build order has twelve names: index 0 is MenuScene, 1 to 10 are Level1 to Level10,
        // and 11 is LevelsScene.
        Application.levels = new[] { "MenuScene" }.Concat(Enumerable.Range(1, 10).Select(i => "Level" + i)).Append("LevelsScene").ToArray();
        Application.sceneBuilder = Build;
        Application.Load("MenuScene");
        Step();
        Say("menu: tap play");
        Tap("play");
        Say("now in " + Application.loadedLevelName + ": tap 1");
        Tap("1");
        Say("now in " + Application.loadedLevelName);
        var driver = car.GetComponent<CarController>();
        // Holds the wheel input right for five frames and releases it before reading the
        // controller's steer value.
        Input.axes["Horizontal"] = 1;
        for (int i = 0; i < 5; i++) Step();
        Input.axes["Horizontal"] = 0;
        Say("wheel turned right: steer " + driver.steer);
        Tap("pause");
        Say("paused: pause panel " + states.pause.activeSelf + ", timeScale " + Time.timeScale);
        Tap("resume");
        Say("resumed: pause panel " + states.pause.activeSelf + ", timeScale " + Time.timeScale);
        Mouse(driver.GasPad, true);
        Say("gas held: rear motor torque " + RearTorque());
        // With the gas held, frames run until the car turns kinematic or 5000 frames pass. The
        // stop at (0,0,50) fires once the car is closer than 3 units, so from z 47 on along its
        // path.
        Until(() => car.GetComponent<Rigidbody>().isKinematic);
        Mouse(driver.GasPad, false);
        Say("car at the stop " + car.transform.position + ": passenger camera on " + (GameObject.Find("passengercam") != null));
        // The implicit bool turns false once the passenger object is destroyed, so this waits for
        // boarding.
        Until(() => !passenger);
        Say("passenger boarded: car free " + !car.GetComponent<Rigidbody>().isKinematic + ", drop point shown " + drop.activeSelf);
        Mouse(driver.GasPad, true);
        Until(() => car.GetComponent<Rigidbody>().isKinematic);
        Mouse(driver.GasPad, false);
        // GameObject.Find sees only objects active in the hierarchy, so passenger2 is found only
        // after it has been activated.
        Say("car at the drop point " + car.transform.position + ": passenger walking off " + GameObject.Find("passenger2").GetComponent<ExampleClass1>().enabled);
        Until(() => states.complete.activeSelf);
        Say("complete panel shows: \"opl\" " + PlayerPrefs.GetInt("opl"));
        Say("tap next");
        Tap("next");
        Say("now in " + Application.loadedLevelName);
    }

    static void Say(string line) => Console.WriteLine("> " + line);

    /// <summary>One frame: the host moves the car by its rear torque, delivers what met, then the engine runs.</summary>
    static void Step()
    {
        // A kinematic car is held still. Otherwise it moves along its own forward by rear torque
        // times frame time; for example, torque 100 at a deltaTime of 0.02 moves it 2 units.
        if (car && !car.GetComponent<Rigidbody>().isKinematic)
            car.transform.Translate(0, 0, RearTorque() * Time.deltaTime);
        // Meetings go out before the engine frame, so trigger handlers run ahead of that frame's
        // updates. The stop and the drop point need the car within 3 units, the passenger within
        // 1.5.
        Meet(stop, car, 3);
        Meet(passenger, car, 1.5f);
        Meet(drop, car, 3);
        PlayerLoop.Frame();
    }

    /// <summary>
    /// Reads the motor torque of wheels[2], the WheelCollider on the part named wheel2 that Parts
    /// creates.
    /// </summary>
    static float RearTorque() => car.GetComponent<CarController>().wheels[2].GetComponent<WheelCollider>().motorTorque;

    static void Meet(GameObject trigger, GameObject other, float distance)
    {
        // Fires only for a live, active trigger strictly closer than the given distance, and only
        // once per pair. A hidden drop point or a destroyed passenger never fires. The visitor's
        // first Collider goes with the message.
        if (trigger && other && trigger.activeInHierarchy && Vector3.Distance(trigger.transform.position, other.transform.position) < distance && met.Add((trigger, other)))
            trigger.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
    }

    static void Until(Func<bool> done)
    {
        // The condition is checked before each frame, so a condition that already holds runs no
        // frames. After 5000 frames it gives up without any error, and Main carries on.
        for (int i = 0; i < 5000 && !done(); i++) Step();
    }

    static void Mouse(GameObject at, bool pressed)
    {
        // The UI camera sits at ui facing +z, so subtracting ui gives the button's offset in that
        // camera's plane. For example, play at ui+(0,0,10) gives (0,0,10); its ray starts at ui
        // and enters the 50-wide box 9.5 units ahead.
        Input.mousePosition = at.transform.position - ui;
        Input.SetMouseButton(0, pressed);
        // Each press and each release gets a frame of its own.
        Step();
    }

    static void Tap(string button)
    {
        // Find skips objects that are not active in the hierarchy, so buttons on hidden panels are
        // out of reach until their panel is shown.
        GameObject at = GameObject.Find(button);
        Mouse(at, true);
        Mouse(at, false);
    }

    static GameObject Make(string name, Vector3 position = default, params Type[] components)
    {
        var g = new GameObject(name, components);
        g.transform.position = position;
        return g;
    }

    static GameObject Hidden(string name)
    {
        GameObject g = Make(name);
        g.SetActive(false);
        return g;
    }

    static GameObject Button(string name, float x, float y, GameObject panel = null)
    {
        // Placed ten units in front of the UI camera. The position is set before parenting and the
        // parent setter keeps local values, which match the world values because every panel
        // stands at the origin unrotated.
        GameObject g = Make(name, ui + new Vector3(x, y, 10), typeof(BoxCollider), typeof(SpriteRenderer));
        g.transform.parent = panel?.transform;
        g.GetComponent<BoxCollider>().size = new Vector3(50, 50, 1);
        g.GetComponent<SpriteRenderer>().sprite = new Sprite();
        return g;
    }

    static void Build(string scene)
    {
        met.Clear();
        // Every scene gets a main camera at ui. Any name other than the two menu scenes builds the
        // same level, so Level1 to Level10 are alike.
        GameObject cam = Make("camera", ui, typeof(Camera));
        cam.tag = "MainCamera";
        if (scene == "MenuScene")
        {
            Make("menu", ui, typeof(ManuSceneScript1)).GetComponent<ManuSceneScript1>().cam = cam.GetComponent<Camera>();
            Button("play", 0, 0);
            Button("more", 100, 0);
            Button("rate", 200, 0);
        }
        else if (scene == "LevelsScene")
        {
            var list = Make("levels", default, typeof(LevelsScript1)).GetComponent<LevelsScript1>();
            // Button i stands at x = i*60-330, so button 1 is at -270 and button 10 at 270.
            list.levels = Enumerable.Range(1, 10).Select(i => Button(i.ToString(), i * 60 - 330, 100)).ToArray();
            foreach (GameObject level in list.levels)
            {
                // Each level button starts dimmed with its collider off, so rays pass through it
                // until its collider is enabled.
                level.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0.5f);
                level.GetComponent<BoxCollider>().enabled = false;
            }
            Make("bg").transform.parent = list.transform;
            Hidden("loading").transform.parent = list.transform;
            Button("back", -300, -200);
        }
        else
            BuildLevel(cam.GetComponent<Camera>());
    }

    static void BuildLevel(Camera uicam)
    {
        // Only the bar starts visible. The pause, complete and failed panels are hidden, which
        // also hides the buttons parented under them.
        GameObject bar = Make("bar"), pausePanel = Hidden("pausepanel"), complete = Hidden("complete"), failed = Hidden("failed");
        Button("pause", -300, 200, bar);
        Button("camera", -200, 200, bar);
        Button("rate", -100, 200, bar);
        Button("resume", 0, 0, pausePanel);
        Button("restart", 100, 0, pausePanel);
        Button("menu", 200, 0, pausePanel);
        Button("next", 0, 0, complete);
        // Only maincam1 starts active.
        GameObject cam1 = Make("maincam1"), cam2 = Hidden("maincam2"), cam3 = Hidden("maincam3"), passengerCam = Hidden("passengercam");

        GameObject gameUi = Make("ui", default, typeof(ButtonsRaycasting), typeof(GAMEStates));
        var buttons = gameUi.GetComponent<ButtonsRaycasting>();
        (buttons.uicam, buttons.cam1, buttons.cam2, buttons.cam3) = (uicam, cam1, cam2, cam3);
        states = gameUi.GetComponent<GAMEStates>();
        (states.failed, states.pause, states.complete, states.butttons, states.loading) = (failed, pausePanel, complete, bar, Hidden("loading"));

        // The car starts at the origin facing +z, toward the stop at z 50 and the drop point at z
        // 120.
        car = Make("car", default, typeof(CarController), typeof(Rotation), typeof(playercarcollision), typeof(BoxCollider));
        car.tag = "Player";
        car.GetComponent<Rigidbody>().mass = 1000;
        var driver = car.GetComponent<CarController>();
        driver.hcamera = uicam;
        driver.wheels = Parts("wheel", 4, typeof(WheelCollider));
        driver.frdisks = Parts("disk", 2);
        driver.tyre = Parts("tyre", 4);
        (driver.GasPad, driver.BreakPad, driver.GearPad) = (Button("gas", 300, -200), Button("brake", 200, -200), Button("gear", -300, -200));
        (driver.gearForward, driver.gearReverse, driver.enginePower) = (new Sprite(), new Sprite(), 15);
        car.GetComponent<Rotation>().texture_steering = new Texture2D(128, 128);
        var crash = car.GetComponent<playercarcollision>();
        (crash.Failed, crash.buttons, crash.states) = (failed, bar, states);

        drop = Make("droppoint", new Vector3(0, 0, 120), typeof(ontriggerreached));
        GameObject walker = Make("passenger2", new Vector3(2, 0, 120), typeof(ExampleClass1));
        walker.GetComponent<ExampleClass1>().enabled = false;
        walker.SetActive(false);
        var reached = drop.GetComponent<ontriggerreached>();
        (reached.states, reached.passngercam, reached.passnger, reached.parkingreached) = (states, passengerCam, walker, Make("parkingreached"));
        (reached.maincam1, reached.maincam2, reached.maincam3) = (cam1, cam2, cam3);
        // The drop point is hidden so that Meet skips it until it is activated.
        drop.SetActive(false);

        stop = Make("stop", new Vector3(0, 0, 50), typeof(ontrigger));
        // The passenger stands about 4.47 units, sqrt(16+4), from a car at (0,0,50). That is
        // beyond the 1.5 Meet needs, so the passenger's trigger fires only after it comes closer.
        passenger = Make("passenger", new Vector3(4, 0, 52), typeof(ExampleClass), typeof(Animator));
        var pickup = stop.GetComponent<ontrigger>();
        (pickup.anim, pickup.walk, pickup.passngercam, pickup.passnger) = (passenger.GetComponent<Animator>(), new RuntimeAnimatorController(), passengerCam, passenger);
        (pickup.maincam1, pickup.maincam2, pickup.maincam3, pickup.parkingin, pickup.droppassenger) = (cam1, cam2, cam3, Make("parkingin"), drop);
        var walk = passenger.GetComponent<ExampleClass>();
        walk.enabled = false;
        (walk.passengercam, walk.maincam1, walk.maincam2, walk.maincam3) = (passengerCam, cam1, cam2, cam3);
        (walk.pass1, walk.player, walk.reachedpoint) = (Hidden("rider"), car, drop);
    }

    /// <summary>
    /// Each part is named with its index, stands at the origin and is not parented to the car.
    /// </summary>
    static Transform[] Parts(string name, int count, params Type[] components) =>
        Enumerable.Range(0, count).Select(i => Make(name + i, default, components).transform).ToArray();
}
