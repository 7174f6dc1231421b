/*
 * Each test builds a small scene on the Scene base, sets a unit's fields directly, steps the
 * engine and checks state, health or position. Most scenes pair one unit with tombstone dummies
 * from Dummy, which start at 300 health, so any drop below 300 proves a hit.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that every unit rests on, and the branches under the units' jobs.</summary>
public class SharedRulesTests : Scene
{
    [Fact]
    public void A_unit_at_zero_health_plays_its_death_and_leaves_the_list_on_DEATH()
    {
        // The unit still holds its slot in Game游戏属性.总单位 while DEATH plays, and leaves only once
        // the object is destroyed.
        GameObject nut = Place("坚果护卫", 1, 0);
        Data(nut).生命值 = 0;
        Run(0.1f);
        Assert.Equal("DEATH", Data(nut).状态机);
        Assert.Contains(nut, Game游戏属性.总单位);
        // !nut relies on the destroyed object comparing as false, so this waits up to 2 s for
        // removal.
        Assert.True(RunUntil(() => !nut, 2));
        Assert.DoesNotContain(nut, Game游戏属性.总单位);
    }

    [Fact]
    public void Targeting_picks_the_nearest_enemy_in_view_and_never_an_ally()
    {
        GameObject nut = Place("坚果护卫", 1, 0);
        // The ally at distance 1 is closer than any enemy, so picking it would fail the assertion;
        // the enemy at 6 beats the one at 8 on the other side.
        Dummy(1, 1);
        Zsx主属性 nearest = Dummy(2, 6);
        Dummy(2, -8);
        // At y 100 the only enemy is 25 away, so a null target shows the view reaches less than
        // 25.
        GameObject blind = Place("坚果护卫", 1, 0, 100);
        Dummy(2, 25, 100);
        Run(0.1f);
        Assert.Same(nearest.gameObject, Data(nut).目标);
        Assert.Null(Data(blind).目标);
    }

    [Fact]
    public void Knockback_pushes_decays_and_goes_when_spent_or_when_its_target_is_gone()
    {
        Zsx主属性 pushed = Dummy(2, 0), lost = Dummy(2, 0, 50);
        GameObject push = Knockback(pushed), orphan = Knockback(lost);
        // The orphan's target is destroyed before any frame runs, so its knockback must go within
        // the first 0.2 s.
        Object.Destroy(lost.gameObject);
        Run(0.2f);
        Assert.False(orphan);
        Assert.True(push);
        Run(0.5f);
        Assert.False(push);
        // 1.5 is what a push of 6 covers if it falls by 12 per second to zero after 0.5 s, and the
        // range brackets that.
        Assert.InRange(pushed.transform.position.x, 1.45f, 1.6f);
        Assert.Equal(0f, pushed.transform.position.y);
    }

    [Fact]
    public void Freeze_stops_a_unit_then_the_slow_halves_its_speed_then_both_wear_off()
    {
        GameObject nut = Place("坚果护卫", 1, 0);
        Zsx主属性 data = Data(nut);
        Run(2);
        data.Buff_冻结 = 1;
        data.Buff_冰冻减速 = 2;
        Run(0.05f);
        float x = nut.transform.position.x;
        Run(0.9f);
        // 0.95 s after the buffs are set, the freeze still holds speed at 0 and the position is
        // unchanged.
        Assert.Equal(0f, data.全局速度);
        Assert.Equal(x, nut.transform.position.x);
        Run(0.5f);
        // At 1.45 s the freeze is over but the slow is not, so speed is 0.5 and the unit moves
        // again.
        Assert.Equal(0.5f, data.全局速度);
        Assert.True(nut.transform.position.x > x);
        Run(0.6f);
        Assert.Equal(1f, data.全局速度);
    }

    [Theory]
    [InlineData("坚果护卫", typeof(行为_坚果护卫Jghw), 4f)]
    [InlineData("读报僵尸", typeof(行为_读报僵尸Dbjs), 4f)]
    [InlineData("橄榄球僵尸", typeof(行为_橄榄球僵尸Glqjs), 4f)]
    [InlineData("暴徒豌豆", typeof(行为_暴徒豌豆Btwd), 12f)]
    [InlineData("西瓜投手", typeof(行为_西瓜投手Xgts), 15.5f)]
    [InlineData("烈日巫尸", typeof(行为_烈日巫尸Lrws), 25.5f)]
    [InlineData("槲寄生", typeof(行为_槲寄生Hjs), 32.5f)]
    public void A_walking_unit_stands_once_in_reach_while_its_attack_cools_down(string unit, System.Type behaviour, float distance)
    {
        GameObject walker = Place(unit, 1, 0);
        // The behaviour type is only known at run time, so GetComponent is made generic by
        // reflection.
        object script = typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(behaviour).Invoke(walker, null);
        behaviour.GetField("攻击间隔").SetValue(script, 0f);
        behaviour.GetField("攻击间隔上限").SetValue(script, 10f);
        // The ?. skips units whose behaviour has no 冲锋间隔 field.
        behaviour.GetField("冲锋间隔")?.SetValue(script, 0f);
        Dummy(2, distance);
        Run(0.5f);
        Assert.Equal("WALK", Data(walker).状态机);
        // The cooldown upper bound of 10 keeps the unit standing after its first attack instead of
        // walking again.
        Assert.True(RunUntil(() => Data(walker).状态机 == "STAND", 6));
    }

    [Fact]
    public void Football_ram_does_not_hurt_while_the_zombie_is_not_charging()
    {
        Place("橄榄球僵尸", 2, 3);
        Zsx主属性 touching = Dummy(1, 0);
        Run(0.5f);
        Assert.Equal(300f, touching.生命值);
    }

    [Fact]
    public void Football_ram_ends_the_charge_at_once_on_a_unit_bigger_than_2()
    {
        GameObject zombie = Place("橄榄球僵尸", 2, 10);
        Zsx主属性 big = Dummy(1, 0);
        // 体型 3 is above 2, so the ram must end the charge at once, leaving the zombie more than
        // 3.5 away.
        big.体型 = 3;
        Assert.True(RunUntil(() => big.生命值 < 300, 3));
        Assert.Equal("ATTACK_RUN", Data(zombie).状态机);
        Assert.True(Vector2.Distance(zombie.transform.position, big.transform.position) > 3.5f);
    }

    [Fact]
    public void Football_charge_that_loses_its_target_ends_in_the_run_attack()
    {
        GameObject zombie = Place("橄榄球僵尸", 2, 10);
        Zsx主属性 target = Dummy(1, 0);
        Assert.True(RunUntil(() => Data(zombie).状态机 == "RUN", 2));
        Object.Destroy(target.gameObject);
        Run(0.05f);
        Assert.Equal("ATTACK_RUN", Data(zombie).状态机);
    }

    [Fact]
    public void Cactus_ram_spares_allies_and_units_off_the_ground()
    {
        // The cursor is set to x 20, to the right of the cactus, before it is placed.
        Input.mousePosition = new Vector3(20, 0, 0);
        GameObject cactus = Place("加拉塔仙人掌", 1, 0);
        Zsx主属性 ally = Dummy(1, 4), flying = Dummy(2, 4);
        flying.碰撞属性 = "空中";
        Assert.True(RunUntil(() => cactus.transform.position.x > 4, 3));
        Assert.Equal(300f, ally.生命值);
        Assert.Equal(300f, flying.生命值);
        Assert.Equal(200f, Data(cactus).生命值);
    }

    [Fact]
    public void 西瓜投手_throws_straight_at_a_unit_in_the_air()
    {
        Place("西瓜投手", 1, 0);
        Zsx主属性 high = Dummy(2, 12);
        high.高度 = 3;
        Assert.True(RunUntil(() => high.生命值 < 300, 3));
    }

    private static GameObject Knockback(Zsx主属性 target)
    {
        // 击退衰减 12 against 击退值 6 gives the arithmetic behind the 1.5 expected in the knockback
        // test.
        GameObject knockback = Object.Instantiate(Prefabs.Knockback, new Vector2(0, 0), Quaternion.identity);
        JT击退属性 push = knockback.GetComponent<JT击退属性>();
        push.击退目标 = target.gameObject;
        push.击退值 = 6;
        push.击退衰减 = 12;
        push.击退方向 = new Vector2(1, 0);
        return knockback;
    }
}
