/*
 * Drives a ranged unit each frame using a string state machine in Data.状态机 with the states WALK,
 * WALK_BACK, STAND, ATTACK and DEATH. Awake adds the unit to the shared Game游戏属性.总单位 list and
 * starts a 0.5 s timer in 索敌 that picks the nearest valid enemy. Update first checks for death and
 * syncs the DragonBones animation to the state. While the unit is alive, Update then sets draw
 * order, cools the attack down, chooses between walking, standing and backing off, may switch to
 * ATTACK, and moves. Damage does not come when ATTACK starts but when the animation fires its
 * ATTACK frame event, which spawns a bullet and an explosion and hurts enemies near 目标点.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class 行为_烈日巫尸Lrws : MonoBehaviour
{
    public Zsx主属性 Data;
    public UnityArmatureComponent Arm;
    public GameObject[] 打击音效 = new GameObject[0];
    public GameObject 击退;
    public GameObject 子弹;
    public GameObject 爆炸;

    public float 视野 = 30f;
    public float 攻击力 = 300;
    public float 击退值 = 0;
    public float 击退衰减 = 15;

    public float 攻击间隔 = 5;
    public float 攻击间隔上限 = 5;
    public float 攻击距离 = 24;
    public string 攻击属性 = "火焰";

    public string 当前动画 = "";

    public Vector2 目标点;
    public float 移动速度 = 0f;
    public float 移动速度上限 = 1;
    public float 加速度 = 1;

    private void Awake()
    {
        // Registering in Awake puts the unit in the shared list early. OnDestroy removes it again,
        // so later scans in 索敌 and 事件 no longer reach it.
        Game游戏属性.总单位.Add(gameObject);
        Arm.AddDBEventListener(EventObject.FRAME_EVENT, 事件);
        // The start delay grows with the list size, so the 10th unit waits 0.1 s. This staggers
        // the first scans of units spawned together.
        InvokeRepeating("索敌", Game游戏属性.总单位.Count * 0.01f, 0.5f);
    }

    private void OnDestroy()
    {
        Game游戏属性.总单位.Remove(gameObject);
    }


    void Start()
    {
       
    }

    void Update()
    {
        // Death is checked before the animation switch, so a unit reaching 0 生命值 starts its death
        // animation in the same frame. The alive-only steps below are then skipped.
        死亡判断();
        动画切换();
        动画速度();
        if (Data.死亡 == false)
        {
            层次();
            攻击冷却();
            待机时移动();
            攻击判定();
            移动();
        }
    }

    void 层次()
    {
        // Lower and further-left units get a higher sorting order and draw in front. At (2, 3) the
        // order is -3000 - 200 = -3200, and at (2, 1) it is -1200. The y factor is ten times the x
        // factor, so height dominates.
        Arm.sortingOrder = (int)((transform.position.y * (-1000f)) + (transform.position.x * (-100f)));
    }

    void 待机时移动()
    {
        // Runs every frame and overwrites any state except ATTACK, so STAND and WALK_BACK last
        // only while the distance keeps them. With 攻击距离 24 and a target 碰撞体积 of 2, the unit walks
        // beyond 26, stands from 23 up to 26, and backs off under 23.
        if (Data.状态机 != "ATTACK" && Data.允许移动 == true)
        {
            Data.状态机 = "WALK";
            if (Data.目标)
            {
                Zsx主属性 Data目标 = Data.目标.GetComponent<Zsx主属性>();
                if (Vector2.Distance(Data目标.transform.position, transform.position) < (攻击距离 + Data目标.碰撞体积))
                {
                    if (Vector2.Distance(Data目标.transform.position, transform.position) < (攻击距离 -  1f))
                    {
                        Data.状态机 = "WALK_BACK";
                    }
                    else
                    {
                        Data.状态机 = "STAND";
                    }
                }
            }
        }
    }

    void 死亡判断()
    {
        if (Data.生命值 <= 0)
        {
            Data.死亡 = true;
            Data.状态机 = "DEATH";
        }
    }

    void 动画切换()
    {
        // Play is only called when the state changes, so looping animations are not restarted
        // every frame. The int overload of Random.Range excludes its upper bound, so Range(1, 2)
        // always returns 1 and each inner switch always takes case 1.
        if (当前动画 != Data.状态机)
        {
            当前动画 = Data.状态机;
            switch (当前动画)
            {
                case "STAND":
                    switch (UnityEngine.Random.Range(1, 2))
                    {
                        case 1:
                            Arm.animation.Play("stand", -1);
                            break;
                    }
                    break;
                case "WALK":
                    switch (UnityEngine.Random.Range(1, 2))
                    {
                        case 1:
                            Arm.animation.Play("walk", -1);
                            break;
                    }
                    break;
                // WALK_BACK reuses the walk clip; the reverse movement comes only from a negative
                // 移动速度 in 移动.
                case "WALK_BACK":
                    switch (UnityEngine.Random.Range(1, 2))
                    {
                        case 1:
                            Arm.animation.Play("walk", -1);
                            break;
                    }
                    break;
                case "ATTACK":
                    switch (UnityEngine.Random.Range(1, 2))
                    {
                        case 1:
                            Arm.animation.Play("attack", -1);
                            break;
                    }
                    break;
                case "DEATH":
                    switch (UnityEngine.Random.Range(1, 2))
                    {
                        case 1:
                            Arm.animation.Play("death", -1);
                            break;
                    }
                    break;
            }
        }
    }

    void 动画速度()
    {
        // timeScale is recomputed every frame with a fresh ±10% random factor, so animation speed
        // jitters slightly. For walking it also scales with how near 移动速度 is to its limit: at 0.5
        // of a limit of 1, the walk plays at half rate.
        if(当前动画 == "ATTACK")
        {
            Arm.animation.timeScale = Data.全局速度 * Data.攻击速度 * UnityEngine.Random.Range(0.90f, 1.10f);
        }
        if (当前动画 == "STAND" || 当前动画 == "DEATH")
        {
            Arm.animation.timeScale = Data.全局速度 * Data.移动速度  * UnityEngine.Random.Range(0.90f, 1.10f);
        }
        if (当前动画 == "WALK")
        {
            Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * (移动速度 / 移动速度上限) * UnityEngine.Random.Range(0.90f, 1.10f);
        }
        if (当前动画 == "WALK_BACK")
        {
            Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * (移动速度 / 移动速度上限) * UnityEngine.Random.Range(0.90f, 1.10f);
        }
    }

    void 移动()
    {
        // Speed rises at 加速度 per second while walking and falls toward -移动速度上限 at twice that rate
        // while backing off. In every other state, the two branches below pull it back to 0 from
        // either side at double rate. With 加速度 1, a STAND starting from speed 1 reaches 0 after
        // 0.5 s.
        if (当前动画 == "WALK")
        {
            移动速度 = 移动速度 + 加速度 * Time.deltaTime;
            if(移动速度 > 移动速度上限)
            {
                移动速度 = 移动速度上限;
            }
        }
        else if(当前动画 != "WALK_BACK")
        {
            移动速度 = 移动速度 - 加速度 * Time.deltaTime * 2;
            if (移动速度 < 0)
            {
                移动速度 = 0;
            }
        }

        if (当前动画 == "WALK_BACK")
        {
            移动速度 = 移动速度 - 加速度 * Time.deltaTime * 2;
            if (移动速度 < 移动速度上限 * -1)
            {
                移动速度 = 移动速度上限 * -1;
            }
        }
        else if(当前动画 != "WALK")
        {
            移动速度 = 移动速度 + 加速度 * Time.deltaTime * 2;
            if (移动速度 > 0)
            {
                移动速度 = 0;
            }
        }

        // 目标点 keeps the last known target position, and the ATTACK event aims there even after the
        // target is lost.
        if (Data.目标)
        {
            目标点 = Data.目标.transform.position;
            if (Data.目标.transform.position.x > transform.position.x)
            {
                Data.方向 = 1;
            }
            else
            {
                Data.方向 = -1;
            }
            // 方向 is ±1 here, so 方向 * Mathf.Sign(方向) equals 1. The sign of 移动速度 alone decides
            // between approaching (positive) and backing away (negative).
            transform.Translate((Data.目标.transform.position - transform.position).normalized * 移动速度 * Data.全局速度 * Data.移动速度 * Data.方向 * Time.deltaTime * Mathf.Sign(Data.方向), Space.World);
        }
        else
        {
            if(Data.阵营 == 1)
            {
                Data.方向 = 1;
            }
            else
            {
                Data.方向 = -1;
            }
            // Without a target, the unit moves straight along x, right for 阵营 1 and left
            // otherwise.
            transform.Translate(new Vector2(移动速度 * Data.全局速度 * Data.移动速度 * Data.方向, 0) * Time.deltaTime, Space.World);
        }
        
    }

    void 索敌()
    {
        // Outside an attack the old target is dropped and re-chosen; during an attack it is kept
        // unless a closer enemy turns up. With 判断距离 true, each accepted unit must be strictly
        // closer than the current 目标, so after the loop 目标 is the nearest valid enemy.
        if (Data.状态机 != "ATTACK")
        {
            Data.目标 = null;
        }
        for (int 列表 = 0; 列表 < Game游戏属性.总单位.Count; 列表++)
        {
            Zsx主属性 Data列表 = Game游戏属性.总单位[列表].GetComponent<Zsx主属性>();
            if (敌人判断(Data列表, true))
            {
                Data.目标 = Game游戏属性.总单位[列表];
            }
        }
    }

    void 攻击冷却()
    {

        // With 攻击速度 and 全局速度 both 1, the 5-second interval refills in 5 s. 攻击判定 resets it to 0
        // when an attack starts.
        if (攻击间隔 < 攻击间隔上限)
        {
            攻击间隔 = 攻击间隔 + Time.deltaTime * Data.全局速度 * Data.攻击速度 ;
        }
    }

    void 攻击判定()
    {
        if (Data.目标)
        {
            Zsx主属性 Data目标 = Data.目标.GetComponent<Zsx主属性>();
            // Runs after 待机时移动 in the same frame, so ATTACK overrides the WALK, STAND or WALK_BACK
            // choice made there.
            if (((攻击间隔 >= 攻击间隔上限) && (Vector2.Distance(Data目标.transform.position, transform.position) < (攻击距离 + Data目标.碰撞体积))))
            {
                Data.状态机 = "ATTACK";
                攻击间隔 = 0;
            }
        }


    }

    void 事件(string type, EventObject eventObject) //动画事件调用
    {
        switch (eventObject.name)
        {
            case "ATTACK":
                
                    // The bullet is placed 2 units ahead in the facing direction and 0.8 * 尺寸 up.
                    // It is then rotated so that its local up axis points at 目标点.
                    GameObject Data子弹 = Instantiate(子弹, new Vector2(transform.position.x + 2 * Data.方向, transform.position.y), Quaternion.identity);
                    Vector2 自身位置 = transform.position;
                    Vector2 目标位置 = 目标点;
                Data子弹.transform.position = new Vector2(自身位置.x + (2.0f * Data.方向), 自身位置.y + (0.8f * Data.尺寸));
                Data子弹.transform.up = new Vector3(目标位置.x, 目标位置.y, 0) - transform.position;
                // The bullet is stretched along y to the distance from a point 3 * 尺寸 above the
                // unit to 目标点, divided by 11.6. A distance of 23.2 gives a y scale of 2, while x
                // copies this unit's own x scale.
                float 距离 = Vector2.Distance(new Vector2(自身位置.x, 自身位置.y + (3f * Data.尺寸)), new Vector2(目标位置.x, 目标位置.y)) / 11.6f;
                Data子弹.transform.localScale = new Vector2(transform.localScale.x, 距离);

                if (打击音效.Length != 0)
                {
                    int 音效 = UnityEngine.Random.Range(0, 打击音效.Length);
                    Destroy(Instantiate(打击音效[音效], transform.position, Quaternion.identity), 2f);
                }
                // The explosion and the splash centre on 目标点, not on the current target. Every
                // enemy within 5 + its 碰撞体积 of that point takes 攻击力 * 攻击力比率, so 300 * 1.5 = 450.
                // Each also gets a knockback object whose 击退方向 points away from this unit, not
                // from the blast.
                Instantiate(爆炸, 目标点, Quaternion.identity);
                for (int 列表 = 0; 列表 < Game游戏属性.总单位.Count; 列表++)
                {
                    Zsx主属性 Data列表 = Game游戏属性.总单位[列表].GetComponent<Zsx主属性>();
                    // 判断距离 false skips the nearest-target test, so every qualifying enemy can be
                    // hit, though each must still be within 视野 of this unit.
                    if (敌人判断(Data列表, false))
                    {
                        if (Vector2.Distance(Data列表.transform.position, 目标点) < (5 + Data列表.碰撞体积))
                        {
                            Data列表.伤害(攻击力 * Data.攻击力比率, 攻击属性, gameObject, false);
                            JT击退属性 击退对象 = Instantiate(击退, 目标点, Quaternion.identity).GetComponent<JT击退属性>();
                            击退对象.击退目标 = Data列表.gameObject;
                            击退对象.击退值 = 击退值;
                            击退对象.击退衰减 = 击退衰减;
                            击退对象.击退方向 = (Data列表.transform.position - transform.position).normalized;
                        }
                    }
                }
                break;

            case "ATTACK_END":
                Data.状态机 = "STAND";
                break;

            case "DEATH":
                Destroy(gameObject);
                break;
        }
    }

    bool 敌人判断(Zsx主属性 data, bool 判断距离)
    {
        // Each check only clears 开关, so the result is true only if every condition holds: the unit
        // is alive, belongs to another 阵营, and has 碰撞属性 地面 or 浮空. It must also lie within 视野 plus
        // this unit's own 碰撞体积, and when 判断距离 is set and a target exists, be strictly closer than
        // that target. The unit itself fails the 阵营 test.
        bool 开关 = true;

        if (!(data.生命值 > 0))
        {
            开关 = false;
        }

        if (data.阵营 == Data.阵营 || 开关 == false)
        {
            开关 = false;
        }

        if (!(data.碰撞属性 == "地面" || data.碰撞属性 == "浮空") || 开关 == false)
        {
            开关 = false;
        }

        if (!(Vector2.Distance(data.transform.position, transform.position) < (视野 + Data.碰撞体积)) || 开关 == false)
        {
            开关 = false;
        }
        if (Data.目标 && 判断距离)
        {
            if (!(Vector2.Distance(data.transform.position, transform.position) < Vector2.Distance(Data.目标.transform.position, transform.position)) || 开关 == false)
            {
                开关 = false;
            }
        }
        return 开关;
    }
}
