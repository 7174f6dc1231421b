using System.Collections.Generic;
using DragonBones;
using UnityEngine;

/// <summary>
/// What the Unity editor's prefabs hold, built in code: each unit's root with its stats, its
/// behaviour and its armature, a child hitbox, and the projectiles, rams and effects its fields
/// point at. The art is blank: clips have only names, lengths and frame events.
/// </summary>
public static class Prefabs
{
    public static readonly GameObject Knockback = Asset("击退", out JT击退属性 _);
    private static readonly GameObject[] Sounds = { new GameObject("音效") };

    public static readonly Dictionary<string, GameObject> Units = new Dictionary<string, GameObject>();

    static Prefabs()
    {
        Units["读报僵尸"] = 读报僵尸();
        Units["槲寄生"] = 槲寄生();
        Units["暴徒豌豆"] = 暴徒豌豆();
        Units["坚果护卫"] = 坚果护卫();
        Units["烈日巫尸"] = 烈日巫尸();
        Units["西瓜投手"] = 西瓜投手("西瓜投手", Projectile<行为_西瓜子弹Xgzd>("西瓜", "xg"));
        Units["冰西瓜投手"] = 西瓜投手("冰西瓜投手", Projectile<行为_冰西瓜子弹Bxgzd>("冰西瓜", "bxg"));
        Units["橄榄球僵尸"] = 橄榄球僵尸();
        Units["加拉塔仙人掌"] = 加拉塔仙人掌<行为_加拉塔仙人掌撞击Kz>("加拉塔仙人掌");
        Units["加拉塔仙人掌2"] = 加拉塔仙人掌<行为_加拉塔仙人掌撞击Jltxrzzj>("加拉塔仙人掌2");
        Units["墓碑"] = 墓碑();
    }

    /// <summary>Puts a copy of the unit's prefab into the scene, on the given side.</summary>
    public static GameObject Place(string unit, int side, float x, float y)
    {
        GameObject placed = Object.Instantiate(Units[unit], new Vector2(x, y), Quaternion.identity);
        placed.GetComponent<Zsx主属性>().阵营 = side;
        return placed;
    }

    static GameObject 槲寄生()
    {
        GameObject root = Unit("槲寄生", 150, out Zsx主属性 data, out UnityArmatureComponent arm,
            Loop("stand"), Loop("walk"), Attack("attack", "ATTACK"), Attack("attack_jz", "ATTACK_JZ"), Death("death"), Death("death2"));
        GameObject shot = Asset("槲寄生子弹", out Zd子弹属性 shotData);
        行为_槲寄生子弹Hjszd flight = Body<行为_槲寄生子弹Hjszd>(shot, "wd", out UnityArmatureComponent shotArm);
        flight.Data = shotData;
        flight.Arm = shotArm;
        flight.击退 = Knockback;
        flight.打击音效 = flight.冻结音效 = Sounds;
        行为_槲寄生Hjs unit = root.AddComponent<行为_槲寄生Hjs>();
        unit.Data = data;
        unit.Arm = arm;
        unit.击退 = Knockback;
        unit.子弹 = shot;
        unit.射击音效 = unit.打击音效 = unit.冻结音效 = Sounds;
        return root;
    }

    /// <summary>Its shot is the melon's flight, thrown straight, with a small splash.</summary>
    static GameObject 暴徒豌豆()
    {
        GameObject root = Unit("暴徒豌豆", 200, out Zsx主属性 data, out UnityArmatureComponent arm,
            Loop("stand"), Loop("walk"), Attack("attack", "ATTACK"), Attack("attack_jz", "ATTACK_JZ"), Attack("attack_jz2", "ATTACK_JZ"), Death("death"));
        GameObject shot = Projectile<行为_西瓜子弹Xgzd>("豌豆", "xg");
        行为_西瓜子弹Xgzd flight = shot.transform.GetChild(0).GetComponent<行为_西瓜子弹Xgzd>();
        flight.抛物线 = false;
        flight.溅射范围 = 2;
        行为_暴徒豌豆Btwd unit = root.AddComponent<行为_暴徒豌豆Btwd>();
        unit.Data = data;
        unit.Arm = arm;
        unit.击退 = Knockback;
        unit.子弹 = shot;
        unit.射击音效 = unit.打击音效 = Sounds;
        return root;
    }

    static GameObject 读报僵尸()
    {
        GameObject root = Unit("读报僵尸", 200, out Zsx主属性 data, out UnityArmatureComponent arm,
            Loop("stand"), Loop("stand_fn"), Loop("walk"), Loop("walk_fn"), new AnimationData("fn", 1f, 1, (0.8f, "FN")),
            Attack("attack", "ATTACK"), Attack("attack_fn", "ATTACK"), Death("death"));
        行为_读报僵尸Dbjs unit = root.AddComponent<行为_读报僵尸Dbjs>();
        unit.Data = data;
        unit.Arm = arm;
        unit.击退 = Knockback;
        unit.打击音效 = unit.愤怒音效 = Sounds;
        return root;
    }

    static GameObject 坚果护卫()
    {
        GameObject root = Unit("坚果护卫", 400, out Zsx主属性 data, out UnityArmatureComponent arm,
            Loop("stand"), Loop("walk"), Attack("attack", "ATTACK"), Attack("attack2", "ATTACK"), Death("death"), Death("death2"));
        data.体型 = 3;
        行为_坚果护卫Jghw unit = root.AddComponent<行为_坚果护卫Jghw>();
        unit.Data = data;
        unit.Arm = arm;
        unit.击退 = Knockback;
        unit.打击音效 = Sounds;
        return root;
    }

    static GameObject 烈日巫尸()
    {
        GameObject root = Unit("烈日巫尸", 150, out Zsx主属性 data, out UnityArmatureComponent arm,
            Loop("stand"), Loop("walk"), Attack("attack", "ATTACK"), Death("death"));
        行为_烈日巫尸Lrws unit = root.AddComponent<行为_烈日巫尸Lrws>();
        unit.Data = data;
        unit.Arm = arm;
        unit.击退 = Knockback;
        unit.子弹 = Effect("光束");
        unit.爆炸 = Effect("爆炸");
        unit.打击音效 = Sounds;
        return root;
    }

    static GameObject 西瓜投手(string name, GameObject melon)
    {
        GameObject root = Unit(name, 150, out Zsx主属性 data, out UnityArmatureComponent arm,
            Loop("stand"), Loop("walk"), Loop("walk_back"), Attack("attack", "ATTACK"), Death("death"), Death("death2"));
        行为_西瓜投手Xgts unit = root.AddComponent<行为_西瓜投手Xgts>();
        unit.Data = data;
        unit.Arm = arm;
        unit.击退 = Knockback;
        unit.子弹 = melon;
        unit.打击音效 = Sounds;
        return root;
    }

    /// <summary>Its ram is a child ring that reaches the unit it runs at before 3 + 碰撞体积 ends the run.</summary>
    static GameObject 橄榄球僵尸()
    {
        GameObject root = Unit("橄榄球僵尸", 400, out Zsx主属性 data, out UnityArmatureComponent arm,
            Loop("stand"), Loop("walk"), Loop("run"), Attack("attack", "ATTACK"), Attack("attack_run", "ATTACK_RUN"), Death("death"), Death("death2"));
        行为_橄榄球僵尸Glqjs unit = root.AddComponent<行为_橄榄球僵尸Glqjs>();
        unit.Data = data;
        unit.Arm = arm;
        unit.击退 = Knockback;
        unit.打击音效 = Sounds;
        行为_橄榄球僵尸撞击Glqjszj ram = Child(root, "撞击", 3.5f).AddComponent<行为_橄榄球僵尸撞击Glqjszj>();
        ram.Data = data;
        ram.Data2 = unit;
        ram.打击音效 = Sounds;
        return root;
    }

    /// <summary>Rolls toward the mouse, fires spikes on each walk loop's ATTACK, and rams with the given hitbox.</summary>
    static GameObject 加拉塔仙人掌<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject root = Unit(name, 200, out Zsx主属性 data, out UnityArmatureComponent arm,
            Loop("stand"), new AnimationData("walk", 2f, 0, (1f, "ATTACK")), Death("death"));
        GameObject spike = Asset("仙人掌刺", out Zd子弹属性 spikeData);
        行为_加拉塔仙人掌子弹Jltxrzzd flight = Body<行为_加拉塔仙人掌子弹Jltxrzzd>(spike, "zd", out UnityArmatureComponent spikeArm);
        flight.Data = spikeData;
        flight.Arm = spikeArm;
        flight.击退 = Knockback;
        flight.打击音效 = Sounds;
        行为_加拉塔仙人掌Kz unit = root.AddComponent<行为_加拉塔仙人掌Kz>();
        unit.Data = data;
        unit.Arm = arm;
        unit.击退 = Knockback;
        unit.子弹 = spike;
        unit.打击音效 = Sounds;
        T ram = Child(root, "撞击", 1f).AddComponent<T>();
        if (ram is 行为_加拉塔仙人掌撞击Kz kz)
        {
            kz.Data = data;
            kz.Data2 = unit;
            kz.打击音效 = Sounds;
        }
        if (ram is 行为_加拉塔仙人掌撞击Jltxrzzj jltxrzzj)
        {
            jltxrzzj.Data = data;
            jltxrzzj.Data2 = unit;
            jltxrzzj.打击音效 = Sounds;
        }
        return root;
    }

    /// <summary>Summons newspaper zombies.</summary>
    static GameObject 墓碑()
    {
        GameObject root = Unit("墓碑", 300, out Zsx主属性 data, out UnityArmatureComponent arm,
            Loop("stand"), Attack("attack", "ATTACK"), Death("death"));
        行为_墓碑Mb unit = root.AddComponent<行为_墓碑Mb>();
        unit.Data = data;
        unit.Arm = arm;
        unit.子弹 = Units["读报僵尸"];
        unit.打击音效 = Sounds;
        return root;
    }

    /// <summary>A unit's root with its stats and armature, and a hitbox child of radius 碰撞体积 that a Rigidbody2D makes report contacts.</summary>
    static GameObject Unit(string name, float health, out Zsx主属性 data, out UnityArmatureComponent arm, params AnimationData[] clips)
    {
        GameObject root = Asset(name, out data);
        data.生命值 = data.生命值上限 = health;
        arm = root.AddComponent<UnityArmatureComponent>();
        arm.clips = clips;
        Child(root, "hitbox", data.碰撞体积).AddComponent<Rigidbody2D>();
        return root;
    }

    /// <summary>A projectile: root with its data, child 0 with the flight behaviour.</summary>
    static GameObject Projectile<T>(string name, string clip) where T : MonoBehaviour, new()
    {
        GameObject root = Asset(name, out Zd子弹属性 data);
        T flight = Body<T>(root, clip, out UnityArmatureComponent arm);
        if (flight is 行为_西瓜子弹Xgzd melon)
        {
            melon.Data = data;
            melon.Arm = arm;
            melon.击退 = Knockback;
            melon.打击音效 = Sounds;
        }
        if (flight is 行为_冰西瓜子弹Bxgzd iceMelon)
        {
            iceMelon.Data = data;
            iceMelon.Arm = arm;
            iceMelon.击退 = Knockback;
            iceMelon.打击音效 = Sounds;
        }
        return root;
    }

    /// <summary>A projectile's child 0: its behaviour, a paused armature whose clip completes after the hit, and a collider.</summary>
    static T Body<T>(GameObject root, string clip, out UnityArmatureComponent arm) where T : MonoBehaviour, new()
    {
        GameObject body = Child(root, "body", 0.3f);
        arm = body.AddComponent<UnityArmatureComponent>();
        arm.clips = new[] { new AnimationData(clip, 0.3f, 1) };
        arm.timeScale = 0;
        return body.AddComponent<T>();
    }

    /// <summary>An effect that plays its clip once and is removed by 行为_动画消失.</summary>
    static GameObject Effect(string name)
    {
        GameObject effect = Asset(name, out 行为_动画消失 vanish);
        vanish.Arm = effect.AddComponent<UnityArmatureComponent>();
        vanish.Arm.clips = new[] { new AnimationData(name, 0.5f, 1) };
        vanish.Arm.animationName = name;
        return effect;
    }

    static GameObject Asset<T>(string name, out T component) where T : Component, new()
    {
        GameObject asset = new GameObject(name);
        component = asset.AddComponent<T>();
        return asset;
    }

    static GameObject Child(GameObject root, string name, float radius)
    {
        GameObject child = new GameObject(name);
        child.AddComponent<Collider2D>().radius = radius;
        child.transform.parent = root.transform;
        return child;
    }

    static AnimationData Loop(string name)
    {
        return new AnimationData(name, 1f, 0);
    }

    static AnimationData Attack(string name, string hit)
    {
        return new AnimationData(name, 1f, 1, (0.5f, hit), (0.9f, "ATTACK_END"));
    }

    static AnimationData Death(string name)
    {
        return new AnimationData(name, 1f, 1, (0.9f, "DEATH"));
    }
}
