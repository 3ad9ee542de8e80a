/*
 * Drives the car scripts through the frame loop one frame at a time: each test builds objects with
 * Host's helpers, feeds mouse, touch, key, axis or tilt input, and checks wheel collider torques
 * and angles, pad sprites, mesh turns and what OnGUI drew. CarController, Rotation, Staring1,
 * truckcheck1 and move1 are each covered. The static pause flags that several of them read are
 * cleared by Host's constructor before every test.
 */
using UnityEngine;
using Xunit;

public class DrivingTests : Host
{
    /// <summary>
    /// Set by Car, so Motor and Brake read the wheels of the car under test.
    /// </summary>
    CarController car;

    /// <summary>
    /// Motor and Brake read wheel index 0 to 3; in the default drive the asserts expect torque only
    /// on 2 and 3.
    /// </summary>
    float Motor(int wheel) => car.wheels[wheel].GetComponent<WheelCollider>().motorTorque;
    float Brake(int wheel) => car.wheels[wheel].GetComponent<WheelCollider>().brakeTorque;

    /// <summary>
    /// Builds a car with everything CarController's fields point at: a camera, four wheel objects
    /// with colliders, two disks, four tyres, and three pads 100 units apart so their 50-unit boxes
    /// don't overlap. The more parameter adds components such as Rotation to the car object.
    /// </summary>
    CarController Car(params System.Type[] more)
    {
        car = Add<CarController>("car", more);
        car.hcamera = Add<Camera>("hcam");
        car.wheels = Transforms("wheel", 4, typeof(WheelCollider));
        car.frdisks = Transforms("disk", 2);
        car.tyre = Transforms("tyre", 4);
        (car.GasPad, car.BreakPad, car.GearPad) = (Button("gas", 0), Button("brake", 100), Button("gear", 200));
        (car.gearForward, car.gearReverse) = (new Sprite(), new Sprite());
        // The 9, -9 and 5 figures asserted below go with this enginePower of 15 and the mass of
        // 1000 set next.
        car.enginePower = 15;
        car.GetComponent<Rigidbody>().mass = 1000;
        return car;
    }

    [Fact]
    public void CarController_editor_pads_drive_brake_shift_and_steer()
    {
        Car();
        // The first frame runs Start and then Update; the assert only needs the idle sound that
        // Start assigns.
        PlayerLoop.Frame();
        Assert.NotNull(car.sound_carIdle);
        // Mouse points at the pad and presses button 0, so this frame sees a down edge over the
        // gas pad.
        Mouse(car.GasPad, true);
        PlayerLoop.Frame();
        // Only rear wheels 2 and 3 get torque here; front wheel 0 stays at 0.
        Assert.Equal(9, Motor(2), 3);
        Assert.Equal(9, Motor(3), 3);
        Assert.Equal(0, Motor(0));
        Assert.Equal(1.02f, car.carIdle_audio.pitch, 3);
        Mouse(car.GasPad, false);
        // Mouse has already run the release frame, so the torque is back to 0 without another
        // Frame.
        Assert.Equal(0, Motor(2));
        // The button goes down over the gear pad and stays held, which swaps the pad's sprite to
        // gearReverse.
        Mouse(car.GearPad, true);
        Assert.Same(car.gearReverse, car.GearPad.GetComponent<SpriteRenderer>().sprite);
        // Releases the button still held from the gear press, now over the gas pad; SetMouseButton
        // only marks an edge on a change, so without this the next press would not be a down edge.
        Mouse(car.GasPad, false);
        Mouse(car.GasPad, true);
        // The same press now gives -9 because of the reverse gear.
        Assert.Equal(-9, Motor(3), 3);
        Mouse(car.GasPad, false);
        Mouse(car.BreakPad, true);
        Assert.Equal(5, Brake(0), 3);
        Assert.Equal(5, Brake(3), 3);
        Assert.Equal(0, Motor(2));
        Mouse(car.BreakPad, false);
        // steer is set directly, so this frame copies 10 to the front wheel and disk with no
        // input.
        car.steer = 10;
        // 60 rpm is one turn a second, 360 degrees a second, so one 1/60 s frame turns the tyre 6
        // degrees, the x asserted below.
        car.wheels[2].GetComponent<WheelCollider>().rpm = 60;
        PlayerLoop.Frame();
        Assert.Equal(10, car.wheels[1].GetComponent<WheelCollider>().steerAngle);
        Assert.Equal(10, car.frdisks[0].localEulerAngles.y, 3);
        Assert.Equal(6, car.tyre[2].localEulerAngles.x, 3);
        // SendMessage delivers the collision straight to the car's scripts, outside the frame
        // loop; the forc tag doubles enginePower while it stays and exit restores 15.
        var forc = Add<BoxCollider>("ramp");
        forc.tag = "forc";
        car.gameObject.SendMessage("OnCollisionStay", new Collision(forc));
        Assert.Equal(30, car.enginePower);
        car.gameObject.SendMessage("OnCollisionExit", new Collision(forc));
        Assert.Equal(15, car.enginePower);
    }

    [Fact]
    public void CarController_four_wheel_drive_tilt_steering_and_pauses()
    {
        // Stored before the first frame, which runs inside the Mouse call below, so the car starts
        // with four-wheel drive and tilt steering.
        PlayerPrefs.SetInt("fourwheeldrive", 1);
        PlayerPrefs.SetInt("steering", 1);
        Car();
        // A sideways tilt of 0.5 is expected to turn disk 1 by 10 degrees with tilt steering on.
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Mouse(car.GasPad, true);
        // Four-wheel drive puts the same 9 on front wheel 0 as on rear wheel 3.
        Assert.Equal(9, Motor(0), 3);
        Assert.Equal(9, Motor(3), 3);
        Assert.Equal(10, car.frdisks[1].localEulerAngles.y, 3);
        // The static flag alone, on the next frame, hides both pads and sets 50 on wheel 2.
        CarController.pause = true;
        PlayerLoop.Frame();
        Assert.False(car.GasPad.activeSelf || car.BreakPad.activeSelf);
        Assert.Equal(50, Brake(2));
        // Calling Pause directly is expected to raise wheel 1's brake to 900 and cut both motors.
        car.Pause(true);
        Assert.Equal(900, Brake(1), 3);
        Assert.True(Motor(0) == 0 && Motor(3) == 0);
        CarController.pause = false;
        PlayerLoop.Frame();
        // The button pressed over the gas pad stayed held through the paused frames; releasing it
        // over the gear pad clears that before the brake press.
        Mouse(car.GearPad, false);
        Mouse(car.BreakPad, true);
        Assert.Equal(0, Motor(0));
    }

    [Fact]
    public void CarController_device_touches_hold_gas_until_lifted()
    {
        // On a device platform the car reads Input.touches rather than the mouse.
        Application.platform = RuntimePlatform.Android;
        Car();
        // Touches replaces the whole touch array and runs one frame; the array stays until the
        // next call, so a held finger must be passed again each frame.
        Touches(Finger(0, car.GasPad, TouchPhase.Began));
        Assert.Equal(9, Motor(2), 3);
        Touches(Finger(0, car.GasPad, TouchPhase.Ended));
        Assert.Equal(0, Motor(2));
        Touches(Finger(0, car.BreakPad, TouchPhase.Began));
        Assert.Equal(5, Brake(1), 3);
        // An empty array lifts every finger, so the brake drops to 0.
        Touches();
        Assert.Equal(0, Brake(1));
        // This gear touch is why the held gas later gives -9.
        Touches(Finger(0, car.GearPad, TouchPhase.Began));
        Assert.False(car.carIdle_audio.isPlaying);
        Touch held = Finger(0, car.GasPad, TouchPhase.Stationary);
        // 125 held frames are about 2.08 s at the default 1/60 s; after them the idle sound is
        // expected to be playing.
        for (int i = 0; i < 125; i++) Touches(held);
        Assert.True(car.carIdle_audio.isPlaying);
        // A second finger tapping the brake does not cancel finger 0's gas: the torque stays at -9
        // through the tap and after it.
        Touches(held, Finger(1, car.BreakPad, TouchPhase.Began));
        Assert.Equal(-9, Motor(2), 3);
        for (int i = 0; i < 50; i++) Touches(held);
        Touches(held, Finger(1, car.BreakPad, TouchPhase.Began));
        Touches(held, Finger(1, car.BreakPad, TouchPhase.Ended));
        Touches(held);
        Assert.Equal(-9, Motor(2), 3);
    }

    [Fact]
    public void Rotation_axis_turns_the_wheel_within_270_and_it_springs_back_to_0()
    {
        PlayerPrefs.SetInt("steer", 30);
        // Rotation rides on the car object through Car's more, and needs a texture so OnGUI has
        // something to draw.
        Car(typeof(Rotation)).GetComponent<Rotation>().texture_steering = new Texture2D(100, 100);
        Input.axes["Horizontal"] = 1;
        // Three frames at axis 1 turn the drawn wheel 24 degrees, and car.steer is that angle
        // divided by 9.
        PlayerLoop.Run(3);
        Assert.Equal(24 / 9f, car.steer, 4);
        Assert.Equal(24, DrawnAngle(), 3);
        // The wheel stops at 270 degrees; DrawnAngle comes from Atan2, so 270 reads as -90.
        PlayerLoop.Run(40);
        Assert.Equal(-90, DrawnAngle(), 3);
        Input.axes["Horizontal"] = 0;
        // Two frames after the axis returns to 0 the drawn angle is still -90.
        PlayerLoop.Run(2);
        Assert.Equal(-90, DrawnAngle(), 3);
        Mouse(car.GasPad, true);
        Mouse(car.GasPad, false);
        // The two Mouse frames bring steer from 270/9 down to 256/9.
        Assert.Equal(256 / 9f, car.steer, 4);
        // From 256/9, 18 frames of 14/9 each reach 4/9, and the next frame lands on 0 instead of
        // passing it.
        PlayerLoop.Run(18);
        Assert.Equal(4 / 9f, car.steer, 4);
        PlayerLoop.Frame();
        Assert.Equal(0, car.steer);
        // With the car paused Rotation draws nothing.
        CarController.pause = true;
        PlayerLoop.Frame();
        Assert.Empty(GUI.drawn);
    }

    [Fact]
    public void Rotation_touch_drags_inside_the_wheel_only_and_its_own_finger_releases_it()
    {
        // iPhone also selects the touch path.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Car(typeof(Rotation)).GetComponent<Rotation>().texture_steering = new Texture2D(100, 100);
        PlayerLoop.Frame();
        // Finger 5 starts at (600, 300), away from the wheel, and finger 0 at (145, 395) on it;
        // only finger 0's drag to (95, 395) turns the wheel.
        Touches(Finger(5, 600, 300, TouchPhase.Began), Finger(0, 145, 395, TouchPhase.Began));
        Touches(Finger(5, 600, 300, TouchPhase.Ended), Finger(0, 95, 395, TouchPhase.Moved));
        Touch held = Finger(0, 95, 395, TouchPhase.Stationary);
        // Finger 6 begins and ends elsewhere while finger 0 holds, and steer keeps its -45/27.
        Touches(held, Finger(6, 600, 300, TouchPhase.Began));
        Touches(held, Finger(6, 600, 300, TouchPhase.Ended));
        Assert.Equal(-45 / 27f, car.steer, 4);
        // A new finger 0 drag that begins at (600, 445), outside the wheel, leaves steer where it
        // was.
        Touches(Finger(0, 600, 445, TouchPhase.Began));
        Touches(Finger(0, 600, 300, TouchPhase.Moved));
        Touches(Finger(0, 600, 300, TouchPhase.Moved));
        Assert.Equal(-45 / 27f, car.steer, 4);
        // Only when finger 0 ends does steer start easing back, to -31/27 on this frame.
        Touches(Finger(0, 95, 395, TouchPhase.Ended));
        Assert.Equal(-31 / 27f, car.steer, 4);
    }

    [Fact]
    public void Staring1_grabbed_wheel_steers_and_eases_back_when_lifted()
    {
        // Staring1 is built alone, with two front wheel colliders, a buttons object and a
        // 256-pixel wheel texture.
        var s = Add<Staring1>("wheel");
        (s.wheelFL, s.wheelFR) = (Add<WheelCollider>("fl"), Add<WheelCollider>("fr"));
        (s.buttons, s.wheelTexture) = (Go("buttons"), new Texture2D(256, 256));
        PlayerLoop.Frame();
        // (cx, cy) is the point the drags below turn about, built from the default Screen.width of
        // 1280 and the 256 texture: 320 - 170.67 + 128 = 277.33 across, 153 up.
        float cx = 1280 / 4f - 256 / 1.5f + 128, cy = 153;
        // A touch that begins 100 across and 300 up from that point, then moves, leaves the angle
        // at 0: the wheel is not grabbed.
        Touches(Finger(3, cx + 100, cy + 300, TouchPhase.Began));
        Touches(Finger(3, cx, cy + 400, TouchPhase.Moved));
        Assert.Equal(0, s.GetAngle());
        // Beginning 100 right of the point and moving to 100 above it is a quarter turn, read as
        // -90; finger 5's move in the same frame does not change it.
        Touches(Finger(3, cx + 100, cy, TouchPhase.Began));
        Touches(Finger(3, cx, cy + 100, TouchPhase.Moved), Finger(5, cx - 100, cy, TouchPhase.Moved));
        Assert.Equal(-90, s.GetAngle(), 3);
        Touches(Finger(3, cx, cy + 100, TouchPhase.Stationary));
        // The front wheels follow at 3 degrees, and OnGUI draws the wheel at +90, the opposite
        // sign of GetAngle.
        Assert.Equal(3, s.wheelFR.steerAngle, 3);
        Assert.Equal(90, DrawnAngle(), 3);
        Touches(Finger(3, cx, cy + 100, TouchPhase.Ended));
        Assert.Equal(0, s.wheelFL.steerAngle);
        // With no finger, one frame eases the angle by 200/60, one 1/60 s frame at 200 a second.
        Touches();
        Assert.Equal(-90 + 200 / 60f, s.GetAngle(), 3);
        // About 86.67 remain, 26 frames' worth, so 27 frames end exactly at 0.
        PlayerLoop.Run(27);
        Assert.Equal(0, s.GetAngle());
        Uiscript.ispause = true;
        PlayerLoop.Frame();
        Assert.Empty(GUI.drawn);
    }

    [Fact]
    public void truckcheck1_race_brake_and_gare_buttons_drive_the_rear_wheels()
    {
        // The truck's wheels, meshes, three buttons 100 units apart and two sprites per button are
        // all assigned by hand.
        var t = Add<truckcheck1>("truck", typeof(Rigidbody));
        t.cam = Add<Camera>("cam");
        (t.wheelFL, t.wheelFR, t.wheelRL, t.wheelRR) = (Add<WheelCollider>("fl"), Add<WheelCollider>("fr"), Add<WheelCollider>("rl"), Add<WheelCollider>("rr"));
        (t.wheelFrL, t.wheelFrR, t.wheelReL, t.wheelReR) = (Go("mfl").transform, Go("mfr").transform, Go("mrl").transform, Go("mrr").transform);
        (t.RaceBtn, t.BreakBtn, t.GareBtn) = (Button("race", 0), Button("brake", 100), Button("gare", 200));
        (t.race1, t.race2, t.Break1, t.Break2, t.Gare1, t.Gare2) = (new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite());
        // 60 rpm on the rear left turns its mesh 6 degrees in one 1/60 s frame, as asserted below.
        t.wheelRL.rpm = 60;
        // truckcheck1 is driven by touches here even on Host's Windows platform, and by a mouse
        // click for the gear button later.
        Touches(Finger(0, t.RaceBtn, TouchPhase.Began));
        Assert.Equal(40, t.wheelRR.motorTorque);
        Assert.Same(t.race2, t.RaceBtn.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(6, t.wheelReL.localEulerAngles.x, 3);
        // Finger 0 holds race while finger 1 presses brake: rear left brake torque 70.
        Touches(Finger(0, t.RaceBtn, TouchPhase.Stationary), Finger(1, t.BreakBtn, TouchPhase.Began));
        Assert.Equal(70, t.wheelRL.brakeTorque);
        // Finger 1 ends at (600, 600), away from the brake button; the test still expects both
        // rear left torques at 0 and the brake sprite back to Break1.
        Touches(Finger(0, t.RaceBtn, TouchPhase.Stationary), Finger(1, 600, 600, TouchPhase.Ended));
        Assert.Equal(0, t.wheelRL.motorTorque + t.wheelRL.brakeTorque);
        Assert.Same(t.Break1, t.BreakBtn.GetComponent<SpriteRenderer>().sprite);
        // Clears the touch array so the mouse click that follows is the only input.
        Touches();
        Click(t.GareBtn);
        Assert.True(t.rvs);
        Assert.Same(t.Gare2, t.GareBtn.GetComponent<SpriteRenderer>().sprite);
        Touches(Finger(0, t.RaceBtn, TouchPhase.Began));
        // With rvs set, race gives -40.
        Assert.Equal(-40, t.wheelRL.motorTorque);
        // The pause flag makes the next frame swap the race torque for a 100 brake; park() then
        // raises it to 200.
        Uiscript.ispause = true;
        PlayerLoop.Frame();
        Assert.Equal(0, t.wheelRR.motorTorque);
        Assert.Equal(100, t.wheelRR.brakeTorque);
        t.park();
        Assert.Equal(200, t.wheelRL.brakeTorque);
    }

    [Fact]
    public void move1_arrow_keys_drive_space_brakes_and_the_axis_steers()
    {
        var m = Add<move1>("car", typeof(Rigidbody));
        (m.wheelFL, m.wheelFR, m.wheelRL, m.wheelRR) = (Add<WheelCollider>("fl"), Add<WheelCollider>("fr"), Add<WheelCollider>("rl"), Add<WheelCollider>("rr"));
        (m.wheelFrL, m.wheelFrR, m.wheelReL, m.wheelReR) = (Go("mfl").transform, Go("mfr").transform, Go("mrl").transform, Go("mrr").transform);
        // Rear right at 60 rpm: a 6-degree mesh turn per 1/60 s frame.
        m.wheelRR.rpm = 60;
        // SetKey holds a key until the next SetKey call for it, so up stays down for each frame
        // until released.
        Input.SetKey("up", true);
        PlayerLoop.Frame();
        Assert.Equal(10, m.wheelRR.motorTorque);
        Assert.Equal(6, m.wheelReR.localEulerAngles.x, 3);
        Input.SetKey("up", false);
        PlayerLoop.Frame();
        Assert.Equal(0, m.wheelRL.motorTorque);
        // down and space held together with the axis at -0.5 give reverse torque -10, brake 80 and
        // a steer angle of -5.
        Input.SetKey("down", true);
        Input.SetKey("space", true);
        Input.axes["Horizontal"] = -0.5f;
        PlayerLoop.Frame();
        Assert.Equal(-10, m.wheelRL.motorTorque);
        Assert.Equal(80, m.wheelRR.brakeTorque);
        Assert.Equal(-5, m.wheelFL.steerAngle);
        // Only space is released; down stays held.
        Input.SetKey("space", false);
        PlayerLoop.Frame();
        Assert.Equal(0, m.wheelRR.brakeTorque);
    }
}
