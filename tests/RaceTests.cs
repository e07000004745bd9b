using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : SceneTest
{
    [Fact]
    public void Horse_hitting_a_bar_respawns_its_hurdle_at_the_spawner_after_three_seconds()
    {
        var horse = Add<BoxCollider>("horse", "Horse");
        var bar = Add<bar_collision>("bar");
        var hurdle = new GameObject("hurdle");
        var spawner = Add<instantiate_hurdle>("spawner");
        spawner.hurdle = hurdle;
        spawner.transform.position = new Vector3(4, 0, 20);
        Engine.Frame(0.25f);

        bar.gameObject.SendMessage("OnTriggerEnter", horse);
        Engine.Frame(0.25f);
        Assert.False(bar_collision.instantiate_hurdle);
        Run(2.5f);
        Assert.DoesNotContain(Engine.Objects, obj => obj.name == "hurdle(Clone)");
        Assert.True(spawner.gameObject.activeSelf);

        Run(0.5f);
        var copy = Assert.Single(Engine.Objects, obj => obj.name == "hurdle(Clone)");
        Assert.Equal(20, copy.transform.position.z);
        Assert.False(spawner.gameObject.activeSelf);
    }
}
