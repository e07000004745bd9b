/*
 * Exercises the race scripts through the SceneTest helpers. Each test builds GameObjects by hand,
 * sets the PlayerPrefs keys the scripts read, sends trigger messages by name with SendMessage, and
 * advances time with Engine.Frame or Run in 0.25 s steps. Asserts fall between frames, so each one
 * pins a moment: what changes at once and what only changes after a set number of frames. Horse
 * builds the full starting scene shared by the race and steering tests, and keeps the rivals in a
 * field for later checks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : SceneTest
{
    /// <summary>
    /// Filled by Horse so tests can check each rival's Animator and Rigidbody after the start.
    /// </summary>
    GameObject[] rivals;

    /// <summary>The player's horse tagged "Horse", with the touch canvas, four rivals and the
    /// three start bars.</summary>
    horse_mechinim_handler Horse(int level)
    {
        // The level picks which start bar is lowered; see Each_level_lowers_its_own_start_bar.
        PlayerPrefs.SetInt("level_num", level);
        foreach (var tag in new[] { "start_bar", "start_bar_1", "start_bar_2" })
            new GameObject(tag) { tag = tag };
        // Rivals carry the "Vehicle" tag, which the hurdle and jump triggers below react to, and
        // start kinematic so the test can see the race start releasing them.
        rivals = Enumerable.Range(1, 4).Select(i => new GameObject("rival " + i) { tag = "Vehicle" }).ToArray();
        foreach (var rival in rivals)
        {
            rival.AddComponent<Animator>();
            rival.AddComponent<Rigidbody>().isKinematic = true;
        }
        var handler = Add<horse_mechinim_handler>("horse", "Horse");
        handler.gameObject.AddComponent<BoxCollider>();
        handler.touch_canvas = Add<Canvas>("touch canvas").gameObject;
        handler.horse_riding = Add<AudioSource>("riding");
        handler.AI_horse = rivals;
        // One setup frame lets the components start before a test sends its first message, so
        // later timings count from after it.
        Engine.Frame(0.25f);
        return handler;
    }

    [Fact]
    public void Leaving_the_starting_point_opens_the_stalls_then_starts_the_race()
    {
        // The chosen horse 2 is given 12 under horse_2_speed, and the test expects Max_speed to be
        // 4 once the race starts.
        PlayerPrefs.SetInt("horse_selection", 2);
        PlayerPrefs.SetFloat("horse_2_speed", 12);
        var handler = Horse(6);
        // Leaving the starting point raises the "door" flag at once, which door_mechnim reads,
        // while Max_speed stays 0 until the start.
        handler.gameObject.SendMessage("OnTriggerExit", Add<BoxCollider>("starting point", "starting_point"));
        Assert.Equal("true", PlayerPrefs.GetString("door"));
        Assert.Equal(0, horse_mechinim_handler.Max_speed);

        // After three frames, 0.75 s after leaving the start, nothing has begun. The fourth frame,
        // at 1 s, starts the sound, shows the touch controls, removes level 6's bar and sets the
        // rivals running.
        Run(0.75f);
        Assert.False(handler.horse_riding.isPlaying);
        Engine.Frame(0.25f);
        Assert.True(handler.horse_riding.isPlaying);
        Assert.True(handler.touch_canvas.activeSelf);
        Assert.Null(GameObject.FindWithTag("start_bar_2"));
        Assert.Equal(4, horse_mechinim_handler.Max_speed);
        Assert.All(rivals, rival => Assert.True(rival.GetComponent<Animator>().GetBool("Run")));
        // Rivals run while still kinematic; two frames later, at 1.5 s, they are released.
        Assert.All(rivals, rival => Assert.True(rival.GetComponent<Rigidbody>().isKinematic));

        Run(0.5f);
        Assert.All(rivals, rival => Assert.False(rival.GetComponent<Rigidbody>().isKinematic));
    }

    /// <summary>
    /// The cases sit in pairs on either side of where the chosen bar changes: 4 and 5, then 12 and
    /// 13.
    /// </summary>
    [Theory]
    [InlineData(4, "start_bar")]
    [InlineData(5, "start_bar_2")]
    [InlineData(12, "start_bar_2")]
    [InlineData(13, "start_bar_1")]
    public void Each_level_lowers_its_own_start_bar(int level, string bar)
    {
        PlayerPrefs.SetInt("horse_selection", 1);
        var handler = Horse(level);
        handler.gameObject.SendMessage("OnTriggerExit", Add<BoxCollider>("starting point", "starting_point"));
        // Four frames reach the start at 1 s.
        Run(1);
        Assert.Null(GameObject.FindWithTag(bar));
        // Only the level's own bar goes; the other two stay active.
        Assert.Equal(2, Engine.Objects.Count(obj => obj.activeSelf && obj.tag.StartsWith("start_bar")));
    }

    [Fact]
    public void Stall_doors_start_closed_and_open_once_on_the_flag()
    {
        var doors = Add<door_mechnim>("stalls");
        var left = Enumerable.Range(1, 5).Select(i => new GameObject("left " + i)).ToArray();
        var right = Enumerable.Range(1, 5).Select(i => new GameObject("right " + i)).ToArray();
        (doors.door_1_left, doors.door_2_left, doors.door_3_left, doors.door_4_left, doors.door_5_left) = (left[0], left[1], left[2], left[3], left[4]);
        (doors.door_1_right, doors.door_2_right, doors.door_3_right, doors.door_4_right, doors.door_5_right) = (right[0], right[1], right[2], right[3], right[4]);
        // Euler x is reported between 0 and 360, so 270 and 330 are -90 and -30 degrees: each door
        // turns 60 degrees to open.
        void Angles(float l, float r)
        {
            Assert.All(left, door => Assert.Equal(l, door.transform.eulerAngles.x, 0.01));
            Assert.All(right, door => Assert.Equal(r, door.transform.eulerAngles.x, 0.01));
        }
        Engine.Frame(0.25f);
        // Closed: left doors at 270 and right doors at 90 after the first frame.
        Angles(270, 90);

        PlayerPrefs.SetString("door", "true");
        Engine.Frame(0.25f);
        Angles(330, 30);
        // The script clears the flag after opening the doors.
        Assert.Equal("false", PlayerPrefs.GetString("door"));

        // Raising the flag again leaves the doors where they are, so they open only once.
        PlayerPrefs.SetString("door", "true");
        Engine.Frame(0.25f);
        Angles(330, 30);
    }

    [Fact]
    public void Horizontal_axis_moves_the_horse_sideways_at_its_speed()
    {
        var handler = Horse(0);
        handler.speed = 2;
        ControlFreak2.CF2Input.SetAxis("Horizontal_1", 0.5f);
        Run(1);
        // Four frames of 0.25 s at axis 0.5 and speed 2 give 0.5 × 2 × 1 s = 1 unit along x.
        Assert.Equal(1, handler.transform.position.x, 0.001);
    }

    [Fact]
    public void Turn_buttons_turn_150_degrees_a_second_each_way()
    {
        var steering = Add<horse_controller>("horse", "Horse");
        // Turn steps use the last frame's 0.25 s, so each press turns 150 × 0.25 = 37.5 degrees.
        Engine.Frame(0.25f);
        steering.Horizontal();
        Assert.Equal(37.5, steering.transform.eulerAngles.y, 0.01);
        steering.Horizontal_left();
        steering.Horizontal_left();
        // Two left presses take 37.5 to -37.5, which is reported as 322.5.
        Assert.Equal(322.5, steering.transform.eulerAngles.y, 0.01);
    }

    [Fact]
    public void Coat_is_the_material_of_the_chosen_horse()
    {
        PlayerPrefs.SetInt("horse_selection", 3);
        var coat = Add<horse_material>("horse");
        coat.horse = coat.gameObject;
        // Four named materials, so the chosen one can be told apart by its name.
        coat.horse_mat = Enumerable.Range(1, 4).Select(i => new Material { name = "coat " + i }).ToArray();
        var renderer = coat.gameObject.AddComponent<Renderer>();
        Engine.Frame(0.25f);
        // Selection 3 gives "coat 3", the array's third element, at index 2.
        Assert.Equal("coat 3", renderer.material.name);
    }

    [Fact]
    public void Horse_entering_a_coin_adds_one_then_the_coin_sounds_and_goes()
    {
        var horse = Add<BoxCollider>("horse", "Horse");
        var coin = Add<coin_catch_script>("coin");
        var trigger = coin.gameObject.AddComponent<SphereCollider>();
        coin.aud = coin.gameObject.AddComponent<AudioSource>();
        Engine.Frame(0.25f);
        // Without the "Magnet" pref the pick-up radius is 1.5; setting it to "true" widens the
        // radius to 5 on the next frame.
        Assert.Equal(1.5f, trigger.radius);
        PlayerPrefs.SetString("Magnet", "true");
        Engine.Frame(0.25f);
        Assert.Equal(5, trigger.radius);

        PlayerPrefs.SetInt("coins", 3);
        coin.gameObject.SendMessage("OnTriggerEnter", horse);
        // The coin count rises inside the trigger call itself; the sound and the coin's removal
        // wait for the next frame.
        Assert.Equal(4, PlayerPrefs.GetInt("coins"));
        Assert.False(coin.aud.isPlaying);
        Engine.Frame(0.25f);
        Assert.True(coin.aud.isPlaying);
        Assert.DoesNotContain(coin.gameObject, Engine.Objects);
    }

    [Fact]
    public void Knocked_bar_is_removed_three_seconds_after_it_starts()
    {
        var bar = Add<destroy_bar>("knocked bar").gameObject;
        Engine.Frame(0.25f);
        // Counting the start frame, this makes twelve frames, 3 s in all, and the bar is still
        // there; the thirteenth frame removes it.
        Run(2.75f);
        Assert.Contains(bar, Engine.Objects);
        Engine.Frame(0.25f);
        Assert.DoesNotContain(bar, Engine.Objects);
    }

    [Fact]
    public void Hurdle_trigger_lets_rivals_through_and_ignores_the_horse()
    {
        var rival = Add<BoxCollider>("rival", "Vehicle");
        var horse = Add<BoxCollider>("horse", "Horse");
        var trigger = Add<BoxCollider>("hurdle");
        trigger.isTrigger = true;
        // Two box colliders on one object, told apart only by isTrigger; the solid one is what
        // rivals must pass through.
        var solid = trigger.gameObject.AddComponent<BoxCollider>();
        trigger.gameObject.AddComponent<hurdle_trigger_behaviour>();
        trigger.gameObject.SendMessage("OnTriggerEnter", rival);
        // A rival entering turns off only the solid collider.
        Assert.False(solid.enabled);
        Assert.True(trigger.enabled);
        // The horse leaving does not restore the solid collider; the rival leaving does, and the
        // horse entering does not turn it off.
        trigger.gameObject.SendMessage("OnTriggerExit", horse);
        Assert.False(solid.enabled);
        trigger.gameObject.SendMessage("OnTriggerExit", rival);
        Assert.True(solid.enabled);
        trigger.gameObject.SendMessage("OnTriggerEnter", horse);
        Assert.True(solid.enabled);
    }

    [Fact]
    public void Rival_entering_a_jump_trigger_jumps()
    {
        var rival = Add<BoxCollider>("rival", "Vehicle");
        var animator = rival.gameObject.AddComponent<Animator>();
        var trigger = Add<jump_trigger_AI>("jump trigger").gameObject;
        // The horse is sent in first; only the Vehicle-tagged rival is expected to get Jump set.
        trigger.SendMessage("OnTriggerEnter", Add<BoxCollider>("horse", "Horse"));
        trigger.SendMessage("OnTriggerEnter", rival);
        Assert.True(animator.GetBool("Jump"));
    }
    [Fact]
    public void Horse_hitting_a_bar_respawns_its_hurdle_at_the_spawner_after_three_seconds()
    {
        var horse = Add<BoxCollider>("horse", "Horse");
        var bar = Add<bar_collision>("bar");
        var hurdle = new GameObject("hurdle");
        var spawner = Add<instantiate_hurdle>("spawner");
        // The spawner copies this object, and Unity names the copy "hurdle(Clone)".
        spawner.hurdle = hurdle;
        spawner.transform.position = new Vector3(4, 0, 20);
        Engine.Frame(0.25f);

        bar.gameObject.SendMessage("OnTriggerEnter", horse);
        Engine.Frame(0.25f);
        // bar_collision.instantiate_hurdle is static and is reset by SceneTest for each test; here
        // it reads false one frame after the hit.
        Assert.False(bar_collision.instantiate_hurdle);
        // At 0.25 s plus 2.5 s after the hit there is no copy yet, and the spawner is still
        // active.
        Run(2.5f);
        Assert.DoesNotContain(Engine.Objects, obj => obj.name == "hurdle(Clone)");
        Assert.True(spawner.gameObject.activeSelf);

        Run(0.5f);
        // Two frames later, 3.25 s after the hit, there is exactly one copy at the spawner's z of
        // 20, and the spawner is inactive.
        var copy = Assert.Single(Engine.Objects, obj => obj.name == "hurdle(Clone)");
        Assert.Equal(20, copy.transform.position.z);
        Assert.False(spawner.gameObject.activeSelf);
    }
}
