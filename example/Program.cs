// Does the engine's part for two scenes, on the stand-in in stubs/: builds each scene, steps its
// frames, delivers input and triggers as the UI and physics would, and prints what the scripts
// of src/ made of it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Makes a GameObject with the given name and tag, adds one T and returns it. The GameObject
    /// constructor adds the object to Engine's scene, so everything made here takes part in the
    /// next Frame.
    /// </summary>
    static T Add<T>(string name, string tag = "Untagged") where T : Component, new() =>
        new GameObject(name) { tag = tag }.AddComponent<T>();

    static void Frames(float seconds)
    {
        // Steps whole 0.1 s frames. The count is rounded so that float error cannot drop one: 3.1
        // s gives 31 frames, 0.5 s gives 5 and 0.1 s gives 1.
        for (int i = 0; i < Math.Round(seconds / 0.1f); i++)
            Engine.Frame(0.1f);
    }

    /// <summary>
    /// Race calls Engine.Reset, which empties the scene but leaves PlayerPrefs alone, so the coins
    /// and other keys left by the picker scene are still set during the race.
    /// </summary>
    static void Main()
    {
        Picker();
        Race();
    }

    /// <summary>The picker scene: the camera tagged "MainCamera" at x = -1.5 and horse_selection
    /// with the sliders, buttons, texts, boxes and sound that it names.</summary>
    public static horse_selection PickerScene()
    {
        // The camera starts at x = -1.5. The tests expect it to lie between -3.5 and -1.6 one
        // frame after stepping to horse 2, and Picker prints its x after two seconds.
        var cam = Add<Camera>("camera", "MainCamera");
        cam.transform.position = new Vector3(-1.5f, 1, -10);
        var picker = Add<horse_selection>("picker");
        picker.main_cam = cam;
        picker.horse_neigh = Add<AudioSource>("neigh");
        picker.horse_speed = Add<Slider>("speed");
        picker.horse_power = Add<Slider>("power");
        picker.horse_stamina = Add<Slider>("stamina");
        picker.next = Add<Button>("next");
        picker.upgrade_text = Add<Text>("upgrade text");
        picker.purchase_text = Add<Text>("purchase text");
        picker.horse_purchase_text = Add<Text>("price");
        picker.purchase_box = new GameObject("purchase box");
        picker.horse_purchase_box = new GameObject("horse purchase box");
        picker.out_of_coins = new GameObject("out of coins");
        return picker;
    }

    static void Picker()
    {
        Console.WriteLine("== Picker scene");
        var picker = PickerScene();
        var cam = picker.main_cam;
        // One frame runs first so that any Start of the picker runs before the coins are set. In
        // the tests, this first frame is when the horses' stats are seeded.
        Frames(0.1f);
        PlayerPrefs.SetInt("coins", 1500);

        // Calls a handler as a UI click would, then steps one frame so that Update and any due
        // coroutine can react. It then prints the selection, the sliders, the price, the next
        // button, the notice and the coins.
        void Press(string button, Action press)
        {
            press();
            Frames(0.1f);
            Console.WriteLine($"{button,-14} horse {PlayerPrefs.GetInt("horse_selection")}, speed {picker.horse_speed.value}, " +
                $"power {picker.horse_power.value}, stamina {picker.horse_stamina.value}, price {picker.horse_purchase_text.text}, " +
                $"next {(picker.next.interactable ? "on" : "off")}, out of coins {(picker.out_of_coins.activeSelf ? "shown" : "hidden")}, " +
                $"coins {PlayerPrefs.GetInt("coins")}");
        }
        // Two steps right from horse 1 select horse 3. The tests find its price above 1500 coins,
        // so this purchase shows the out-of-coins notice and takes nothing.
        Press("right", picker.car_right_cam);
        Press("right", picker.car_right_cam);
        Press("buy horse", picker.purchase_Horse);
        Frames(2);
        Console.WriteLine($"2 s later: out of coins {(picker.out_of_coins.activeSelf ? "shown" : "hidden")}, camera x {cam.transform.position.x:0.00}");
        Press("left", picker.car_left_cam);
        Press("buy horse", picker.purchase_Horse);
        // The tests expect the shoe upgrade text to read "5%  speed ". The purchase below costs
        // 200 coins and only goes through when at least 200 are held.
        Press("shoe", picker.Shoe_upgrade);
        Console.WriteLine($"upgrade text: {picker.upgrade_text.text}");
        Press("buy upgrade", picker.purchase_button);
    }

    static void Race()
    {
        Console.WriteLine("== Race scene, level 6");
        // Reset replaces the AdMob instance and clears the other ad networks and the input axes.
        // The interstitial is therefore loaded after it, since AdMob's showInterstitial returns
        // without showing until one is loaded.
        Engine.Reset();
        PlayerPrefs.SetInt("level_num", 6);
        admob.Admob.Instance().loadInterstitial();

        var touch = Add<Canvas>("touch canvas").gameObject;
        // Tagged "Horse", which is the tag bar_collision checks for. Its BoxCollider is what the
        // coin and bar triggers receive later.
        var horse = new GameObject("horse") { tag = "Horse" };
        var horseCollider = horse.AddComponent<BoxCollider>();
        horse.AddComponent<Renderer>();
        var handler = horse.AddComponent<horse_mechinim_handler>();
        handler.touch_canvas = touch;
        handler.horse_riding = horse.AddComponent<AudioSource>();
        handler.speed = 2;
        var steering = horse.AddComponent<horse_controller>();
        var coat = horse.AddComponent<horse_material>();
        coat.horse = horse;
        coat.horse_mat = new[] { "bay", "chestnut", "grey", "black" }.Select(name => new Material { name = name }).ToArray();
        var startBar = new GameObject("start bar 2") { tag = "start_bar_2" };
        new GameObject("start bar") { tag = "start_bar" };
        new GameObject("start bar 1") { tag = "start_bar_1" };
        var startingPoint = Add<BoxCollider>("starting point", "starting_point");

        var doors = Add<door_mechnim>("stalls");
        var left = Enumerable.Range(1, 5).Select(i => new GameObject("door left " + i)).ToArray();
        var right = Enumerable.Range(1, 5).Select(i => new GameObject("door right " + i)).ToArray();
        (doors.door_1_left, doors.door_2_left, doors.door_3_left, doors.door_4_left, doors.door_5_left) = (left[0], left[1], left[2], left[3], left[4]);
        (doors.door_1_right, doors.door_2_right, doors.door_3_right, doors.door_4_right, doors.door_5_right) = (right[0], right[1], right[2], right[3], right[4]);

        // Four rivals tagged "Vehicle", each with an Animator, a kinematic Rigidbody and a
        // BoxCollider. Status reports whether all of them have Run set and are still kinematic.
        handler.AI_horse = Enumerable.Range(1, 4).Select(i =>
        {
            var rival = new GameObject("rival " + i) { tag = "Vehicle" };
            rival.AddComponent<Animator>();
            rival.AddComponent<Rigidbody>().isKinematic = true;
            rival.AddComponent<BoxCollider>();
            return rival;
        }).ToArray();
        // Two coins, each with its own AudioSource as aud. Only the first is touched, so the
        // second shows whether taking one coin affects the other.
        var coins = Enumerable.Range(1, 2).Select(i =>
        {
            var coin = Add<coin_catch_script>("coin " + i);
            coin.gameObject.AddComponent<SphereCollider>();
            coin.aud = coin.gameObject.AddComponent<AudioSource>();
            return coin;
        }).ToArray();
        var bar = Add<bar_collision>("bar");
        var spawner = Add<instantiate_hurdle>("hurdle spawner");
        spawner.hurdle = new GameObject("hurdle");
        spawner.transform.position = new Vector3(0, 0, 40);
        var knocked = Add<destroy_bar>("knocked bar").gameObject;
        // This one object holds two colliders: the first added is the trigger, the second the
        // solid one. The printouts report whether each stays enabled.
        var hurdleTrigger = Add<BoxCollider>("hurdle");
        hurdleTrigger.isTrigger = true;
        var hurdleSolid = hurdleTrigger.gameObject.AddComponent<BoxCollider>();
        hurdleTrigger.gameObject.AddComponent<hurdle_trigger_behaviour>();
        var jumpTrigger = Add<jump_trigger_AI>("jump trigger");
        var screens = Add<level_failed_complete>("level screens");
        screens.failed_canvas = new GameObject("failed canvas");
        screens.complete_canvas = new GameObject("complete canvas");
        screens.failed_canvas.SetActive(false);
        screens.complete_canvas.SetActive(false);
        screens.touch_canvas = touch;
        screens.music = screens.gameObject.AddComponent<AudioSource>();
        screens.music.Play();

        var rivals = handler.AI_horse;
        // Max_speed is static, so Engine.Reset does not restore it; the value printed here carries
        // over from any earlier race in the same process.
        void Status(string step) => Console.WriteLine($"{step}: doors {left[0].transform.eulerAngles.x:0}/{right[0].transform.eulerAngles.x:0}, " +
            $"door flag '{PlayerPrefs.GetString("door")}', start bar {(startBar.activeSelf ? "up" : "down")}, " +
            $"touch {(touch.activeSelf ? "shown" : "hidden")}, riding sound {horse.GetComponent<AudioSource>().isPlaying}, " +
            $"Max_speed {horse_mechinim_handler.Max_speed}, rivals Run {rivals.All(r => r.GetComponent<Animator>().GetBool("Run"))}, " +
            $"kinematic {rivals.All(r => r.GetComponent<Rigidbody>().isKinematic)}");

        Frames(0.1f);
        Console.WriteLine($"coat: {horse.GetComponent<Renderer>().material.name}");
        Status("in the stalls");
        // Stands in for physics: it calls OnTriggerExit, with the starting point's collider, on
        // each component of the horse that has that method.
        horse.SendMessage("OnTriggerExit", startingPoint);
        Status("left the starting point");
        // Ten frames, then five more. A coroutine waiting on WaitForSeconds resumes in the first
        // frame whose time reaches its deadline, so these snapshots show what changed by 1 s and
        // by 1.5 s.
        Frames(1);
        Status("1 s later");
        Frames(0.5f);
        Status("1.5 s later");

        // CF2Input keeps a set axis value until it is set again. The axis is therefore put back to
        // 0 after five frames, before the turn-button calls.
        ControlFreak2.CF2Input.SetAxis("Horizontal_1", 1);
        Frames(0.5f);
        ControlFreak2.CF2Input.SetAxis("Horizontal_1", 0);
        Console.WriteLine($"joystick right 0.5 s: position {horse.transform.position}");
        for (int i = 0; i < 3; i++)
        {
            steering.Horizontal();
            Frames(0.1f);
        }
        Console.WriteLine($"turn button 3 frames: heading {horse.transform.eulerAngles.y:0.#}");

        coins[0].gameObject.SendMessage("OnTriggerEnter", horseCollider);
        Frames(0.1f);
        Console.WriteLine($"coin: coins {PlayerPrefs.GetInt("coins")}, coin 1 {(Engine.Objects.Contains(coins[0].gameObject) ? "there" : "gone")}, " +
            $"coin 2 {(Engine.Objects.Contains(coins[1].gameObject) ? "there" : "gone")}, sound {coins[0].aud.isPlaying}");

        var rivalCollider = rivals[0].GetComponent<Collider>();
        hurdleTrigger.gameObject.SendMessage("OnTriggerEnter", rivalCollider);
        Console.WriteLine($"rival in the hurdle trigger: solid collider {(hurdleSolid.enabled ? "on" : "off")}, trigger {(hurdleTrigger.enabled ? "on" : "off")}");
        hurdleTrigger.gameObject.SendMessage("OnTriggerExit", rivalCollider);
        Console.WriteLine($"rival out of the hurdle trigger: solid collider {(hurdleSolid.enabled ? "on" : "off")}, trigger {(hurdleTrigger.enabled ? "on" : "off")}");
        jumpTrigger.gameObject.SendMessage("OnTriggerEnter", rivalCollider);
        Console.WriteLine($"rival in the jump trigger: Jump {rivals[0].GetComponent<Animator>().GetBool("Jump")}");

        // After the bar is hit, 31 frames pass. The scene is then searched for "hurdle(Clone)",
        // the name Instantiate gives a copy of the spawner's hurdle template.
        bar.gameObject.SendMessage("OnTriggerEnter", horseCollider);
        Frames(3.1f);
        var respawned = Engine.Objects.FirstOrDefault(obj => obj.name == "hurdle(Clone)");
        Console.WriteLine($"bar hit, 3 s later: hurdle {(respawned == null ? "none" : "respawned at " + respawned.transform.position)}, " +
            $"spawner {(spawner.gameObject.activeSelf ? "active" : "inactive")}, knocked bar {(Engine.Objects.Contains(knocked) ? "there" : "gone")}");

        PlayerPrefs.SetString("level_failed_complete", "complete");
        Frames(0.1f);
        Console.WriteLine($"complete: level_complete {PlayerPrefs.GetInt("level_complete")}, music {screens.music.isPlaying}");
        Frames(1);
        Console.WriteLine($"1 s later: time scale {Time.timeScale}, complete canvas {screens.complete_canvas.activeSelf}, " +
            $"touch canvas {(touch.GetComponent<Canvas>().enabled ? "on" : "off")}, banner '{admob.Admob.Instance().banner}', " +
            $"interstitials: AdMob {admob.Admob.Instance().shown}, Heyzap {Heyzap.HZInterstitialAd.shown}, Unity Ads {UnityEngine.Advertisements.Advertisement.shown}");
    }
}
