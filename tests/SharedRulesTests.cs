using UnityEngine;
using Xunit;

public class SharedRulesTests : Scene
{
    [Fact]
    public void A_unit_at_zero_health_plays_its_death_and_leaves_the_list_on_DEATH()
    {
        GameObject nut = Place("坚果护卫", 1, 0);
        Data(nut).生命值 = 0;
        Run(0.1f);
        Assert.Equal("DEATH", Data(nut).状态机);
        Assert.Contains(nut, Game游戏属性.总单位);
        Assert.True(RunUntil(() => !nut, 2));
        Assert.DoesNotContain(nut, Game游戏属性.总单位);
    }
}
