/*
 * Tests for the motion scripts, each driven by counting frames, with every frame worth 1/60 of a
 * second in the expected positions. The scripts cover camera fly-ins, blinking lights, a patrol
 * agent, walkers that turn or jump at a bond box, and a passenger that moves only under set
 * conditions.
 */
using UnityEngine;
using Xunit;

public class MotionTests : Host
{
    [Fact]
    public void startcam_flies_above_the_car_and_hands_over_50_frames_later()
    {
        var s = Add<startcam>("startcam");
        (s.buttons, s.maincam, s.car) = (Go("buttons"), Go("maincam"), Go("car").transform);
        // After 89 frames the camera sits 20 above the car at the origin with both targets still
        // off. Frame 90 switches them on and removes the startcam object.
        PlayerLoop.Run(89);
        Assert.Equal(new Vector3(0, 20, 0), s.transform.position);
        Assert.False(s.buttons.activeSelf || s.maincam.activeSelf);
        PlayerLoop.Frame();
        Assert.True(s.buttons.activeSelf && s.maincam.activeSelf);
        Assert.DoesNotContain(s.gameObject, PlayerLoop.objects);
    }

    [Fact]
    public void cammove_flies_forward_until_c2hardel_is_within_10()
    {
        var c = Add<cammove>("c2");
        (c.maincam1, c.c2) = (Go("maincam1"), c.gameObject);
        c.maincam1.SetActive(false);
        // c2hardel sits 30 ahead. At 35 units a second the camera reaches 19.25 after 33 frames,
        // and the 34th frame hands over to maincam1 and hides c2.
        Box("c2hardel", z: 30);
        PlayerLoop.Run(33);
        Assert.Equal(33 * 35 / 60f, c.transform.position.z, 3);
        Assert.False(c.maincam1.activeSelf);
        PlayerLoop.Frame();
        Assert.True(c.maincam1.activeSelf && !c.gameObject.activeSelf);
    }

    [Fact]
    public void lightscript_swaps_the_lights_every_20_frames()
    {
        var l = Add<lightscript>("lights");
        (l.light1, l.light2) = (Go("l1"), Go("l2"));
        // Every 20 frames the two lights trade places.
        PlayerLoop.Run(20);
        Assert.True(!l.light1.activeSelf && l.light2.activeSelf);
        PlayerLoop.Run(20);
        Assert.True(l.light1.activeSelf && !l.light2.activeSelf);
    }

    [Fact]
    public void PatrolAgent_hands_on_the_next_point_when_stopped_near_it_and_wraps()
    {
        var p = Add<PatrolAgent>("car", typeof(NavMeshAgent));
        p.patrolPoint = new[] { Go("a", 10).transform, Go("b", 20).transform };
        var agent = p.GetComponent<NavMeshAgent>();
        // Each frame the car is put 0.3 past its destination. The next frame then sends it to the
        // other point, wrapping from b back to a.
        foreach (float x in new[] { 10, 20, 10, 20 })
        {
            PlayerLoop.Frame();
            Assert.Equal(x, agent.destination.x);
            p.transform.position = agent.destination + new Vector3(0.3f, 0, 0);
        }
    }

    [Fact]
    public void ExampleClass223_turns_back_at_bond()
    {
        var e = Add<ExampleClass223>("car");
        // bond is 5 ahead at height 1. After 22 frames at 4 a second, about 1.47, the car still
        // faces forward; in frame 23 it turns around, having reached 23 times 4 over 60, about
        // 1.53.
        Box("bond", y: 1, z: 5);
        PlayerLoop.Run(22);
        Assert.Equal(1, e.transform.forward.z, 3);
        PlayerLoop.Frame();
        Assert.Equal(-1, e.transform.forward.z, 3);
        Assert.Equal(23 * 4 / 60f, e.transform.position.z, 3);
    }

    [Theory]
    [InlineData(typeof(Exampleclass2), -1)]
    [InlineData(typeof(Exampleclass3), 1)]
    public void Exampleclass2_and_3_travel_by_animator_speed_and_jump_at_bond(System.Type type, float sign)
    {
        var g = new GameObject("walker", type, typeof(Animator));
        // With animator speed 2, three OnAnimatorMove calls move the walker 0.5 along x.
        // Exampleclass2 moves toward negative x and Exampleclass3 toward positive x.
        g.GetComponent<Animator>().SetFloat("speed", 2);
        for (int i = 0; i < 3; i++) g.SendMessage("OnAnimatorMove");
        Assert.Equal(sign * 0.5f, g.transform.position.x, 3);
        // A bond box at the walker's spot makes the next move land at 150 plus 4/6 in its travel
        // direction.
        Box("wall", "bond", sign * 0.5f, 1, 1.5f);
        PlayerLoop.Frame();
        g.SendMessage("OnAnimatorMove");
        Assert.Equal(150 + sign * 4 / 6f, g.transform.position.x, 3);
    }

    [Fact]
    public void Passingermove_creeps_only_while_animated_and_unpaused()
    {
        var p = Add<Passingermove>("passenger", typeof(Animator));
        PlayerLoop.Run(10);
        // Nothing moves until the animator speed is set and checkcamera(true) is called. Ten
        // frames then move the passenger 0.001 in z, and with Uiscript.ispause set it stays there.
        Assert.Equal(0, p.GetComponent<Animator>().speed);
        Assert.Equal(0, p.transform.position.z);
        p.GetComponent<Animator>().speed = 1;
        p.checkcamera(true);
        PlayerLoop.Run(10);
        Assert.Equal(0.001f, p.transform.position.z, 6);
        Uiscript.ispause = true;
        PlayerLoop.Run(10);
        Assert.Equal(0.001f, p.transform.position.z, 6);
    }
}
