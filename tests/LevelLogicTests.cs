/*
 * Checks the level scripts that fail or complete a level: parking by markers, the lift, collisions
 * with tagged cars, and the passenger pick-up and drop-off. Collisions and triggers are sent with
 * SendMessage straight to the script's object, using boxes that differ by name or tag, and frames
 * run only where a script must react in Update or wait out a delay. The opl preference a
 * completion stores is asserted against the loaded scene's index in Host's build order.
 */
using UnityEngine;
using Xunit;

public class LevelLogicTests : Host
{
    [Fact]
    public void carcollision_lift_fails_off_l1_and_four_markers_complete()
    {
        // Level5, index 6 in the build order, is loaded first; that 6 is the opl value asserted at
        // the end.
        Application.Load("Level5");
        var c = Add<carcollision>("car");
        (c.Failed, c.buttons, c.complet, c.parkin, c.parkout, c.arrow) = (Go("failed"), Go("buttons"), Go("complete"), Go("in"), Go("out"), Go("arrow").transform);
        // p0 lies ahead along z and p1 along x, so the arrow's forward shows which target is
        // active.
        c.positions = new[] { Go("p0", 0, 0, 10).transform, Go("p1", 10).transform };
        c.Failed.SetActive(false);
        c.complet.SetActive(false);
        PlayerLoop.Frame();
        Assert.Equal(1, c.arrow.forward.z, 3);
        // Before the lift, hitting a wall box does not fail the level.
        c.gameObject.SendMessage("OnCollisionEnter", new Collision(Box("wall")));
        Assert.False(c.Failed.activeSelf);
        // These boxes differ only by name; their tag stays Untagged.
        c.gameObject.SendMessage("OnTriggerEnter", Box("up"));
        PlayerLoop.Run(2);
        Assert.True(c.islift && !c.parkin.activeSelf && c.parkout.activeSelf);
        Assert.Equal(1, c.arrow.forward.x, 3);
        // While lifted an l1 box is not a failure, but a wall is, which also hides the buttons and
        // pauses.
        c.gameObject.SendMessage("OnCollisionEnter", new Collision(Box("l1")));
        Assert.False(c.Failed.activeSelf);
        c.gameObject.SendMessage("OnCollisionEnter", new Collision(Box("wall")));
        Assert.True(c.Failed.activeSelf && !c.buttons.activeSelf && Uiscript.ispause);
        c.gameObject.SendMessage("OnTriggerEnter", Box("down"));
        c.Failed.SetActive(false);
        c.gameObject.SendMessage("OnCollisionEnter", new Collision(Box("truck", "enemy")));
        Assert.True(c.Failed.activeSelf);
        // All four markers are sent, then one exits, so the next frame must not complete; staying
        // on it again completes.
        foreach (string marker in new[] { "isleft", "isright", "isbleft", "isbright" })
            c.gameObject.SendMessage("OnTriggerStay", Box(marker));
        c.gameObject.SendMessage("OnTriggerExit", Box("isbleft"));
        PlayerLoop.Frame();
        Assert.False(c.complet.activeSelf);
        c.gameObject.SendMessage("OnTriggerStay", Box("isbleft"));
        PlayerLoop.Frame();
        Assert.True(c.complet.activeSelf);
        Assert.Equal(6, PlayerPrefs.GetInt("opl"));
    }

    [Fact]
    public void parkscript_first_bay_leads_to_the_second_and_the_second_completes()
    {
        // The truck script is disabled so PlayerLoop skips it and only parkscript sets the brakes;
        // the Rigidbody and truckcheck1 come from more.
        var p = Add<parkscript>("truck", typeof(Rigidbody), typeof(truckcheck1));
        var truck = p.GetComponent<truckcheck1>();
        truck.enabled = false;
        (truck.wheelRL, truck.wheelRR) = (Add<WheelCollider>("rl"), Add<WheelCollider>("rr"));
        (p.complete, p.Failed, p.park2, p.buttons, p.com, p.arrow) = (Go("complete"), Go("failed"), Go("park2"), Go("buttons"), Go("com"), Go("arrow").transform);
        p.positions = new[] { Go("p0", 0, 0, 10).transform, Go("p1", 10).transform };
        foreach (GameObject g in new[] { p.complete, p.Failed, p.park2 }) g.SetActive(false);
        // Each bay is four corner triggers; one frame then applies a 200 brake, shows park2 and
        // hides the corners.
        for (int bay = 1; bay <= 2; bay++)
        {
            BoxCollider[] corners = { Box("fleft"), Box("fright"), Box("bleft"), Box("bright") };
            foreach (BoxCollider corner in corners) p.gameObject.SendMessage("OnTriggerStay", corner);
            PlayerLoop.Frame();
            Assert.Equal(200, truck.wheelRL.brakeTorque);
            Assert.True(p.park2.activeSelf);
            Assert.DoesNotContain(corners, c => c.gameObject.activeSelf);
            // Clearing the brake and running a frame shows the 200 is applied once per bay, not
            // every frame.
            truck.wheelRL.brakeTorque = 0;
            PlayerLoop.Frame();
            Assert.Equal(0, truck.wheelRL.brakeTorque);
        }
        Assert.True(p.issit);
        Assert.Equal(1, p.arrow.forward.x, 3);
        Assert.Equal(new Vector3(0, 2.5f, -3), p.com.transform.localPosition);
        Assert.Equal(310, p.com.transform.localEulerAngles.y, 3);
        Assert.True(p.complete.activeSelf && !p.buttons.activeSelf);
        // 2 is Level1's index, the scene Host loads.
        Assert.Equal(2, PlayerPrefs.GetInt("opl"));
        // Both tags are expected to fail the level and pause it.
        foreach (string tag in new[] { "enemy", "TrafficCar" })
        {
            p.Failed.SetActive(false);
            p.gameObject.SendMessage("OnCollisionEnter", new Collision(Box("car", tag)));
            Assert.True(p.Failed.activeSelf && Uiscript.ispause);
        }
    }

    /// <summary>
    /// Builds a GAMEStates with its panels, failed and complete hidden, for scripts that report to
    /// it.
    /// </summary>
    GAMEStates States()
    {
        var s = Add<GAMEStates>("states");
        (s.failed, s.pause, s.complete, s.butttons, s.loading) = (Go("failed"), Go("pause"), Go("complete"), Go("bar"), Go("loading"));
        s.failed.SetActive(false);
        s.complete.SetActive(false);
        return s;
    }

    [Fact]
    public void playercarcollision_enemy_fails_the_level()
    {
        var p = Add<playercarcollision>("car");
        (p.Failed, p.buttons, p.states) = (Go("failed"), Go("buttons"), States());
        p.Failed.SetActive(false);
        PlayerLoop.Frame();
        p.gameObject.SendMessage("OnCollisionEnter", new Collision(Box("wall")));
        Assert.False(p.Failed.activeSelf);
        p.gameObject.SendMessage("OnCollisionEnter", new Collision(Box("bus", "enemy")));
        Assert.True(p.Failed.activeSelf && !p.buttons.activeSelf && !p.states.butttons.activeSelf);
        // 119 frames are just under 2 s at 1/60 s each; by then the states' failed panel is shown.
        PlayerLoop.Run(119);
        Assert.True(p.states.failed.activeSelf);
    }

    [Fact]
    public void ontrigger_and_ExampleClass_pick_the_passenger_up()
    {
        BoxCollider player = Box("car", "Player");
        player.gameObject.AddComponent<Rigidbody>();
        var stop = Add<ontrigger>("stop");
        var passenger = Add<ExampleClass>("passenger", typeof(Animator));
        // The passenger's walking script starts disabled; the stop's trigger is expected to enable
        // it.
        passenger.enabled = false;
        // Starts about 11.7 units from the player box at the origin.
        passenger.transform.position = new Vector3(6, 0, -10);
        (stop.anim, stop.walk, stop.passnger) = (passenger.GetComponent<Animator>(), new RuntimeAnimatorController(), passenger.gameObject);
        (stop.passngercam, stop.maincam1, stop.maincam2, stop.maincam3, stop.parkingin, stop.droppassenger) = (Go("pcam"), Go("cam1"), Go("cam2"), Go("cam3"), Go("in"), Go("drop"));
        stop.droppassenger.SetActive(false);
        (passenger.passengercam, passenger.maincam1, passenger.maincam2, passenger.maincam3) = (stop.passngercam, stop.maincam1, stop.maincam2, stop.maincam3);
        (passenger.pass1, passenger.player, passenger.reachedpoint) = (Go("pass1"), player.gameObject, stop.droppassenger);
        stop.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.Same(stop.walk, stop.anim.runtimeAnimatorController);
        Assert.True(stop.passngercam.activeSelf && stop.droppassenger.activeSelf && passenger.enabled);
        Assert.False(stop.maincam1.activeSelf || stop.maincam2.activeSelf || stop.parkingin.activeSelf);
        Assert.True(player.GetComponent<Rigidbody>().isKinematic);
        // Frames run until the passenger is within 1 unit, capped at 1000 so a passenger that
        // never arrives fails the next assert instead of hanging.
        for (int i = 0; i < 1000 && Vector3.Distance(passenger.transform.position, player.transform.position) > 1; i++) PlayerLoop.Frame();
        Assert.True(Vector3.Distance(passenger.transform.position, player.transform.position) <= 1);
        passenger.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.True(stop.maincam1.activeSelf && !stop.passngercam.activeSelf && !player.GetComponent<Rigidbody>().isKinematic);
        // Assert.False on the GameObject uses its bool conversion, which is false once it has been
        // destroyed.
        Assert.False(passenger.gameObject);
    }

    [Fact]
    public void ontriggerreached_and_ExampleClass1_drop_the_passenger_and_finish()
    {
        BoxCollider player = Box("car", "Player");
        player.gameObject.AddComponent<Rigidbody>();
        var drop = Add<ontriggerreached>("drop");
        var passenger = Add<ExampleClass1>("passenger");
        passenger.enabled = false;
        passenger.gameObject.SetActive(false);
        (drop.states, drop.passnger) = (States(), passenger.gameObject);
        (drop.passngercam, drop.maincam1, drop.maincam2, drop.maincam3, drop.parkingreached) = (Go("pcam"), Go("cam1"), Go("cam2"), Go("cam3"), Go("reached"));
        // A first frame runs Start for the scripts before the trigger arrives.
        PlayerLoop.Frame();
        drop.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.True(drop.passngercam.activeSelf && passenger.gameObject.activeSelf && player.GetComponent<Rigidbody>().isKinematic);
        Assert.False(drop.maincam1.activeSelf || drop.parkingreached.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("opl"));
        PlayerLoop.Run(119);
        Assert.True(drop.states.complete.activeSelf);
        // The expected z is 2 × 119/60, about 3.97, matching 2 units a second over the 119 frames.
        Assert.Equal(2 * 119 / 60f, passenger.transform.position.z, 3);
    }
}
