using UnityEngine;
using Xunit;

public class PickerTests : SceneTest
{
    static horse_selection Picker()
    {
        var picker = Program.PickerScene();
        Engine.Frame(0.25f);
        return picker;
    }

    [Fact]
    public void Picker_seeds_stats_once_and_steps_the_camera_between_horses_one_to_four()
    {
        Picker();
        Assert.Equal(9, PlayerPrefs.GetFloat("horse_1_speed"));
        // After the stored speed is changed to 12 and the scene is rebuilt, it still reads 12.
        // Engine.Reset keeps PlayerPrefs, and the picker's first frame does not overwrite a stat
        // that is already stored.
        PlayerPrefs.SetFloat("horse_1_speed", 12);
        Engine.Reset();
        var picker = Picker();
        Assert.Equal(12, PlayerPrefs.GetFloat("horse_1_speed"));

        picker.car_right_cam();
        Assert.Equal(2, PlayerPrefs.GetInt("horse_selection"));
        Assert.Equal(new float[] { 10, 9, 11 }, new[] { picker.horse_speed.value, picker.horse_power.value, picker.horse_stamina.value });
        Engine.Frame(0.25f);
        Assert.False(picker.next.interactable);
        Assert.Equal("1000", picker.horse_purchase_text.text);
        // One 0.25 s frame after the step, the camera has left -1.5 but has not reached -3.5, so
        // the move spans several frames.
        Assert.InRange(picker.main_cam.transform.position.x, -3.5f, -1.6f);

        // Stepping stops at the ends: two lefts from horse 2 give horse 1, and four rights from
        // horse 1 give horse 4.
        picker.car_left_cam();
        picker.car_left_cam();
        Assert.Equal(1, PlayerPrefs.GetInt("horse_selection"));
        for (int i = 0; i < 4; i++)
            picker.car_right_cam();
        Assert.Equal(4, PlayerPrefs.GetInt("horse_selection"));
    }

    [Fact]
    public void Upgrades_cost_200_coins_and_raise_the_chosen_stats()
    {
        var picker = Picker();
        // 450 coins cover two 200-coin upgrades and leave 50.
        PlayerPrefs.SetInt("coins", 450);
        picker.Shoe_upgrade();
        Assert.Equal("5%  speed ", picker.upgrade_text.text);
        picker.purchase_button();
        Assert.Equal(10, PlayerPrefs.GetFloat("horse_1_speed"));
        Assert.Equal(250, PlayerPrefs.GetInt("coins"));

        picker.Belt_upgrade();
        picker.purchase_button();
        Assert.Equal(9, PlayerPrefs.GetFloat("horse_1_stamina"));
        Assert.Equal(11, PlayerPrefs.GetFloat("horse_1_power"));
        Assert.Equal(50, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void Upgrade_with_fewer_than_200_coins_shows_the_notice_and_changes_nothing()
    {
        var picker = Picker();
        PlayerPrefs.SetInt("coins", 150);
        picker.Shoe_upgrade();
        picker.purchase_button();
        Assert.True(picker.out_of_coins.activeSelf);
        Assert.Equal(9, PlayerPrefs.GetFloat("horse_1_speed"));
        Assert.Equal(150, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void Horse_purchase_takes_the_price_only_when_the_coins_cover_it()
    {
        var picker = Picker();
        PlayerPrefs.SetInt("coins", 1500);
        picker.car_right_cam();
        picker.purchase_Horse();
        Assert.Equal(500, PlayerPrefs.GetInt("coins"));
        Assert.Equal("true", PlayerPrefs.GetString("purchase_horse_2"));
        Engine.Frame(0.25f);
        Assert.True(picker.next.interactable);

        PlayerPrefs.SetInt("coins", 1500);
        picker.car_right_cam();
        picker.purchase_Horse();
        Assert.True(picker.out_of_coins.activeSelf);
        Assert.Equal(1500, PlayerPrefs.GetInt("coins"));
        Run(2);
        Assert.False(picker.out_of_coins.activeSelf);
    }
}
