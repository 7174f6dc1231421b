/*
 * Behaviour tests for the game's unit prefabs. Each test places units and target dummies through
 * the Scene base, advances simulated time with Run or RunUntil, and then checks health, speed,
 * state-machine names, positions or the global unit list. Dummies start at 300 health, so every
 * damage figure below is 300 minus the asserted value. RunUntil returns false if its condition is
 * not met within the given seconds, and the assert around it then fails.
 */
using UnityEngine;
using Xunit;

/// <summary>One test a unit's job, in a scene built from the example's prefabs.</summary>
public class UnitTests : Scene
{
    [Fact]
    public void 槲寄生_shot_at_range_damages_and_freezes()
    {
        Place("槲寄生", 1, 0);
        Zsx主属性 enemy = Dummy(2, 10);
        // The shot's descent is aimed with ±20% jitter, so one may fall short; the next comes 2.5 s on.
        Assert.True(RunUntil(() => enemy.生命值 < 300, 10));
        // The single shot does 12 damage, and the target's speed is frozen to 0.
        Assert.Equal(288f, enemy.生命值, 3);
        Assert.Equal(0f, enemy.全局速度);
    }

    [Fact]
    public void 槲寄生_blast_within_5_freezes_damages_and_knocks_back_every_enemy_near_it()
    {
        Place("槲寄生", 1, 0);
        // The plant sits at the origin. inner is 2 away, outer is 4 away on the other side, and
        // beyond is 7 away on the second axis, which is outside the radius of 5.
        Zsx主属性 inner = Dummy(2, 2), outer = Dummy(2, -4), beyond = Dummy(2, 0, 7);
        Assert.True(RunUntil(() => inner.生命值 < 300, 2));
        Assert.Equal(294f, inner.生命值, 3);
        // outer loses 3.6, which is 60% of the 6 that inner loses.
        Assert.Equal(296.4f, outer.生命值, 3);
        Assert.Equal(300f, beyond.生命值);
        Assert.Equal(0f, inner.全局速度);
        Assert.Equal(0f, outer.全局速度);
        // Knockback pushes each unit away from the plant: inner moves further right past 2.5, and
        // outer moves further left past -4.5.
        Run(0.3f);
        Assert.True(inner.transform.position.x > 2.5f);
        Assert.True(outer.transform.position.x < -4.5f);
    }

    [Fact]
    public void 槲寄生子弹_pierces_each_hit_at_60_percent_passes_over_a_high_unit_and_is_removed_when_spent()
    {
        Zsx主属性 first = Dummy(2, 4), high = Dummy(2, 6), second = Dummy(2, 8), third = Dummy(2, 12);
        // A height of 3 is above the shot's 最大高度 of 0.9, so the shot passes over this unit
        // untouched.
        high.高度 = 3;
        GameObject shot = Object.Instantiate(Prefabs.Units["槲寄生"].GetComponent<行为_槲寄生Hjs>().子弹, new Vector2(0, 0), Quaternion.identity);
        Zd子弹属性 data = shot.GetComponent<Zd子弹属性>();
        data.阵营 = 1;
        data.攻击力 = 12;
        data.方向 = new Vector2(1, 0);
        // With two points of life, the shot is spent after hitting first and second, so third at x
        // 12 is never hit.
        data.生命值 = 2;
        data.生命周期 = 2;
        data.速度 = 22;
        data.高度 = 0.75f;
        data.最大高度 = 0.9f;
        Assert.True(RunUntil(() => !shot, 2));
        Assert.Equal(288f, first.生命值, 3);
        Assert.Equal(300f, high.生命值);
        // second takes 7.2, which is 60% of the 12 that first took.
        Assert.Equal(292.8f, second.生命值, 3);
        Assert.Equal(300f, third.生命值);
    }

    [Fact]
    public void 暴徒豌豆_shoots_at_range_and_strikes_up_close()
    {
        GameObject shooter = Place("暴徒豌豆", 1, 0);
        Zsx主属性 far = Dummy(2, 9.5f);
        // The second pair sits 100 away on the other axis, so the shooter only sees the far dummy
        // and the striker only sees the near one.
        GameObject striker = Place("暴徒豌豆", 1, 0, 100);
        Zsx主属性 near = Dummy(2, 1.5f, 100);
        Assert.True(RunUntil(() => near.生命值 < 300, 2));
        Assert.Equal(276f, near.生命值, 3);
        Assert.Equal("ATTACK_JZ", Data(striker).状态机);
        Assert.True(RunUntil(() => far.生命值 < 300, 2));
        // The far hit lands while the dummy is still more than 5 away, so it came from a shot and
        // not from a strike.
        Assert.True(far.transform.position.x - shooter.transform.position.x > 5);
    }

    [Fact]
    public void 读报僵尸_walks_up_strikes_and_rages_once_below_60_percent_surviving_a_blow_before_it()
    {
        GameObject zombie = Place("读报僵尸", 2, 6);
        行为_读报僵尸Dbjs behaviour = zombie.GetComponent<行为_读报僵尸Dbjs>();
        Zsx主属性 data = Data(zombie), target = Dummy(1, 0);
        Assert.True(RunUntil(() => target.生命值 < 300, 5));
        // One normal blow does 10.
        Assert.Equal(290f, target.生命值, 3);
        Assert.True(zombie.transform.position.x < 3);

        // Dropping below zero triggers the rage instead of death: health comes back as 119, attack
        // rises to 25 and the speed cap rises to 8.
        data.生命值 = -50;
        Run(0.1f);
        Assert.False(data.死亡);
        Assert.Equal(119f, data.生命值, 3);
        Assert.Equal("FN", data.状态机);
        Assert.Equal(25f, behaviour.攻击力);
        Assert.Equal(8f, behaviour.移动速度上限);
        // A second drop must leave attack at 25, which shows the rage is applied only once.
        data.生命值 = 100;
        Run(0.1f);
        Assert.Equal(25f, behaviour.攻击力);

        float before = target.生命值;
        Assert.True(RunUntil(() => target.生命值 < before, 3));
        Assert.Equal(before - 25, target.生命值, 3);
        // Once the rage has been used, a drop to zero kills it.
        data.生命值 = 0;
        Run(0.1f);
        Assert.True(data.死亡);
    }

    [Fact]
    public void 坚果护卫_walks_to_the_nearest_enemy_and_strikes_it_back()
    {
        GameObject nut = Place("坚果护卫", 1, 0);
        Zsx主属性 near = Dummy(2, 6), far = Dummy(2, -9);
        // near is 6 away and far is 9 away, so the nut walks right and strikes near for 5.
        Assert.True(RunUntil(() => near.生命值 < 300, 6));
        Assert.Equal(295f, near.生命值, 3);
        Assert.Equal(300f, far.生命值);
        Assert.True(nut.transform.position.x > 3);
        float x = near.transform.position.x;
        // After the strike, near keeps moving right by more than 0.3 within 0.5 s; this is the
        // knockback.
        Run(0.5f);
        Assert.True(near.transform.position.x > x + 0.3f);
    }

    [Fact]
    public void 烈日巫尸_backs_off_and_its_blast_hits_every_enemy_within_5_of_the_target_point_and_no_ally()
    {
        GameObject witch = Place("烈日巫尸", 1, 0);
        Zsx主属性 target = Dummy(2, 10), beside = Dummy(2, 13), outside = Dummy(2, 10, 6), ally = Dummy(1, 11);
        foreach (Zsx主属性 unit in new[] { target, beside, outside, ally })
        {
            // Health is raised to 1000 so that a 300 blast leaves every unit alive and measurable.
            unit.生命值 = 1000;
        }
        Assert.True(RunUntil(() => target.生命值 < 1000, 2));
        Assert.Equal(700f, target.生命值, 3);
        // beside is 3 from the target point, inside the radius of 5. outside is 6 away, and ally
        // shares the witch's faction, so neither is hit.
        Assert.Equal(700f, beside.生命值, 3);
        Assert.Equal(1000f, outside.生命值);
        Assert.Equal(1000f, ally.生命值);
        Run(1.5f);
        Assert.True(witch.transform.position.x < -0.2f);
    }

    [Fact]
    public void 西瓜投手_melon_lands_and_splashes_in_three_rings()
    {
        Place("西瓜投手", 1, 0);
        Zsx主属性 full = Dummy(2, 12), half = Dummy(2, 12, 2), fifth = Dummy(2, 12, -3.2f);
        Assert.True(RunUntil(() => full.生命值 < 300, 3));
        // Rings: full at the landing point takes 20, half at 2 away takes 10, and fifth at 3.2
        // away takes 4.
        Assert.Equal(280f, full.生命值, 3);
        Assert.Equal(290f, half.生命值, 3);
        Assert.Equal(296f, fifth.生命值, 3);
    }

    [Fact]
    public void 冰西瓜投手_splash_slows_for_3_seconds()
    {
        Place("冰西瓜投手", 1, 0);
        Zsx主属性 enemy = Dummy(2, 12);
        Assert.True(RunUntil(() => enemy.生命值 < 300, 3));
        Run(0.1f);
        Assert.Equal(0.5f, enemy.全局速度);
        // Times count from the frame the hit was seen: at 0.1 + 2.7 = 2.8 s the unit is still at
        // half speed, and at 3.1 s it is back to 1.
        Run(2.7f);
        Assert.Equal(0.5f, enemy.全局速度);
        Run(0.3f);
        Assert.Equal(1f, enemy.全局速度);
    }

    [Fact]
    public void 橄榄球僵尸_charges_rams_while_charging_and_ends_in_the_run_attack()
    {
        GameObject zombie = Place("橄榄球僵尸", 2, 10);
        Zsx主属性 data = Data(zombie), target = Dummy(1, 0);
        Assert.True(RunUntil(() => data.状态机 == "RUN", 2));
        Assert.True(RunUntil(() => target.生命值 < 300, 2));
        Assert.Equal(280f, target.生命值, 3);
        Assert.True(RunUntil(() => data.状态机 == "ATTACK_RUN", 1));
        Assert.True(RunUntil(() => target.生命值 < 280, 2));
    }

    [Fact]
    public void 加拉塔仙人掌_rolls_toward_the_mouse()
    {
        // The mouse is straight above the cactus, so it should roll up the y axis with no drift in
        // x.
        Input.mousePosition = new Vector3(0, 10, 0);
        GameObject cactus = Place("加拉塔仙人掌", 1, 0);
        Run(3);
        Assert.True(cactus.transform.position.y > 2);
        Assert.InRange(cactus.transform.position.x, -0.1f, 0.1f);
    }

    [Fact]
    public void 加拉塔仙人掌_fires_a_ring_of_9_spikes()
    {
        Place("加拉塔仙人掌", 1, 0);
        Zsx主属性[] ring = new Zsx主属性[9];
        for (int i = 0; i < 9; i++)
        {
            // Dummies are placed every 40 degrees on a circle of radius 5. For i = 1, x = -5 sin
            // 40° ≈ -3.21 and y = 5 cos 40° ≈ 3.83. Each spike must do 8.
            float angle = 40 * i * System.MathF.PI / 180;
            ring[i] = Dummy(2, -5 * System.MathF.Sin(angle), 5 * System.MathF.Cos(angle));
        }
        Assert.True(RunUntil(() => System.Array.TrueForAll(ring, unit => unit.生命值 < 300), 4));
        Assert.All(ring, unit => Assert.Equal(292f, unit.生命值, 3));
    }

    [Theory]
    [InlineData("加拉塔仙人掌", 0f)]
    [InlineData("加拉塔仙人掌2", 1f)]
    public void Cactus_ram_hurts_a_ground_enemy_by_its_speed_and_takes_half_back(string unit, float extraCost)
    {
        // The mouse is far to the right, which steers the cactus into the enemy at x 4.
        Input.mousePosition = new Vector3(20, 0, 0);
        GameObject cactus = Place(unit, 1, 0);
        Zsx主属性 enemy = Dummy(2, 4);
        float speed = 0;
        Assert.True(RunUntil(() =>
        {
            if (enemy.生命值 < 300)
            {
                return true;
            }
            // speed is sampled every frame until the hit, so it holds the cactus's speed from the
            // frame before impact.
            speed = cactus.GetComponent<行为_加拉塔仙人掌Kz>().移动速度;
            return false;
        }, 4));
        float damage = 300 - enemy.生命值;
        Assert.True(speed > 1);
        // For a speed of 4, damage is 10 × 4 / 8 = 5. The cactus starts at 200 and keeps 200 − 2.5
        // − extraCost, so the second variant loses 1 more.
        Assert.Equal(10 * speed / 8, damage, 3);
        Assert.Equal(200 - damage / 2 - extraCost, Data(cactus).生命值, 3);
    }

    [Fact]
    public void 墓碑_summons_on_each_attack_dies_after_its_cycles_and_summons_its_death_rattle()
    {
        GameObject tombstone = Place("墓碑", 2, 0);
        // The lifespan is cut to 2 cycles. Size and attack ratio are changed so the summons can be
        // checked for inheriting them.
        tombstone.GetComponent<行为_墓碑Mb>().生命周期 = 2;
        Data(tombstone).尺寸 = 2;
        Data(tombstone).攻击力比率 = 3;
        // Two units: the tombstone plus its first summon.
        Assert.True(RunUntil(() => Game游戏属性.总单位.Count == 2, 6));
        Assert.True(RunUntil(() => !tombstone, 8));
        // After the tombstone is removed, the five remaining units are all its summons, including
        // those from its death rattle.
        Assert.Equal(5, Game游戏属性.总单位.Count);
        Assert.All(Game游戏属性.总单位, summon =>
        {
            Assert.Equal("读报僵尸", summon.name);
            Assert.Equal(2, Data(summon).阵营);
            Assert.Equal(2f, Data(summon).尺寸);
            Assert.Equal(3f, Data(summon).攻击力比率);
        });
    }

    [Fact]
    public void 动画消失_removes_an_effect_when_its_animation_completes()
    {
        GameObject blast = Object.Instantiate(Prefabs.Units["烈日巫尸"].GetComponent<行为_烈日巫尸Lrws>().爆炸, new Vector2(0, 0), Quaternion.identity);
        // The effect still exists at 0.4 s and is gone by 0.6 s, once its animation has ended.
        Run(0.4f);
        Assert.True(blast);
        Run(0.2f);
        Assert.False(blast);
    }
}
