/*
 * Drives a melee unit with a timed charge, using the shared unit list and a string state machine
 * in Data.状态机 that adds RUN (charging) and ATTACK_RUN (the hit that ends a charge). It rescans for
 * targets every frame in Update as well as on the 0.5 s timer. When the charge timer is full and a
 * target is 2 to 15 units away, 移动 starts RUN. The charge ends in ATTACK_RUN when 冲锋停止 runs out or
 * no target is left. Frame events from the attack animations deal the normal hit with splash, deal
 * the charge impact, return to STAND, or destroy the unit.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class 行为_橄榄球僵尸Glqjs : MonoBehaviour
{
    public Zsx主属性 Data;
    public UnityArmatureComponent Arm;
    public GameObject 击退;
    public GameObject[] 打击音效 = new GameObject[0];

    public float 视野 = 20f;
    public float 攻击力 = 20;
    public float 撞击伤害 = 20;
    public float 击退值 = 9;
    public float 击退衰减 = 15;

    public float 攻击间隔 = 2;
    public float 攻击间隔上限 = 2;
    /// <summary>
    /// Starts at 14 of 15, so the first charge becomes possible about one scaled second after
    /// spawning.
    /// </summary>
    public float 冲锋间隔 = 14f;
    public float 冲锋间隔上限 = 15;
    public float 攻击距离 = 2;
    public string 攻击属性 = "物理";

    public string 当前动画 = "";

    /// <summary>
    /// Remaining charge time, scaled by 全局速度 * 移动速度. It is set from the distance when a charge
    /// starts and counted down in 攻击冷却.
    /// </summary>
    public float 冲锋停止 = 0f;
    public float 移动速度 = 0f;
    public float 移动速度上限 = 2;
    public float 加速度 = 1;
    /// <summary>
    /// Charge heading. A Lerp steers it toward the target every frame instead of fixing it when the
    /// charge starts.
    /// </summary>
    public Vector3 冲锋方向 = new Vector3(0, 0, 0);


    private void Awake()
    {
        Game游戏属性.总单位.Add(gameObject);
        Arm.AddDBEventListener(EventObject.FRAME_EVENT, 事件);
        InvokeRepeating("索敌", Game游戏属性.总单位.Count * 0.01f, 0.5f);
    }

    private void OnDestroy()
    {
        Game游戏属性.总单位.Remove(gameObject);
    }


    void Start()
    {
        // Scaled once in Start, so every range check below uses the size-adjusted value; a 尺寸 of
        // 1.5 turns 2 into 3.
        攻击距离  *= Data.尺寸;
    }

    void Update()
    {
        // Published before moving, so readers of 当前移动速度 see last frame's result. During RUN, 移动
        // overwrites it with the boosted value.
        Data.当前移动速度  = 移动速度;
        死亡判断();
        动画切换();
        动画速度();
        if (Data.死亡 == false)
        {
            // Because of this per-frame rescan, a charge ends quickly once no enemy is farther
            // than 3 + 碰撞体积. 敌人判断 then rejects all of them, the target becomes null, and 移动
            // switches RUN to ATTACK_RUN in that same frame.
            索敌();
            层次();
            攻击冷却();
            待机时移动();
            攻击判定();
            移动();
        }
    }

    void 层次()
    {
        Arm.sortingOrder = (int)((transform.position.y * (-1000f)) + (transform.position.x * (-100f)));
    }

    void 待机时移动()
    {
        // Like ATTACK, RUN and ATTACK_RUN are left alone, so a charge and its finishing hit are
        // not turned back into WALK or STAND.
        if (Data.状态机 != "ATTACK" && Data.状态机 != "RUN" && Data.状态机 != "ATTACK_RUN" && Data.允许移动 == true)
        {
            Data.状态机 = "WALK";
            if (Data.目标)
            {
                Zsx主属性 Data目标 = Data.目标.GetComponent<Zsx主属性>();
                if (Vector2.Distance(Data目标.transform.position, transform.position) < (攻击距离 + Data目标.碰撞体积))
                {
                    Data.状态机 = "STAND";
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
        if(当前动画 != Data.状态机)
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
                case "RUN":
                    switch (UnityEngine.Random.Range(1, 2))
                    {
                        case 1:
                            Arm.animation.Play("run", -1);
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
                case "ATTACK_RUN":
                    switch (UnityEngine.Random.Range(1, 2))
                    {
                        case 1:
                            Arm.animation.Play("attack_run", -1);
                            break;
                    }
                    break;
                case "DEATH":
                    // Range(1, 3) returns 1 or 2, so the death clip is picked at random from two,
                    // unlike the single-case switches above.
                    switch (UnityEngine.Random.Range(1, 3))
                    {
                        case 1:
                            Arm.animation.Play("death", -1);
                            break;
                        case 2:
                            Arm.animation.Play("death2", -1);
                            break;
                    }
                    break;
            }
        }
    }

    void 动画速度()
    {
        if(当前动画 == "ATTACK" || 当前动画 == "ATTACK_RUN")
        {
            Arm.animation.timeScale = Data.全局速度 * Data.攻击速度  * UnityEngine.Random.Range(0.90f, 1.10f);
        }
        if (当前动画 == "STAND" || 当前动画 == "DEATH")
        {
            Arm.animation.timeScale = Data.全局速度 * Data.移动速度  * UnityEngine.Random.Range(0.90f, 1.10f);
        }
        if (当前动画 == "WALK")
        {
            Arm.animation.timeScale = Data.全局速度 * Data.移动速度  * (移动速度 / 移动速度上限) * UnityEngine.Random.Range(0.90f, 1.10f);
        }
        // During RUN the normal attack is kept fully charged, so one can follow right after the
        // charge. The 0.15 factor offsets the boosted speed: at 移动速度 10 and a limit of 2 the ratio
        // is 5, giving 0.75 before the random factor.
        if (当前动画 == "RUN")
        {
            攻击间隔 = 攻击间隔上限;
            Arm.animation.timeScale = Data.全局速度 * Data.移动速度  * (移动速度 / 移动速度上限)  * UnityEngine.Random.Range(0.90f, 1.10f) * 0.15f;
        }
    }

    void 移动()
    {
        if (当前动画 == "WALK" || 当前动画 == "RUN")
        {
            移动速度 = 移动速度 + 加速度 * Time.deltaTime;
            if(移动速度 > 移动速度上限)
            {
                移动速度 = 移动速度上限;
            }
        }
        else
        {
            // Outside WALK and RUN, speed decays four times as fast as it grows. With 加速度 1, a
            // speed of 2 reaches 0 in 0.5 s.
            移动速度 = 移动速度 - 加速度 * Time.deltaTime * 4;
            if (移动速度 < 0)
            {
                移动速度 = 0;
            }
        }

        if (Data.状态机 == "RUN")
        {
            // The multiplication happens after the clamp, every frame. From a clamped 2 the charge
            // moves at 10; the next frame clamps 10 back to 2 before multiplying again. A
            // sustained charge therefore settles at five times the walking limit.
            移动速度 = 移动速度 * 5f;
            Data.当前移动速度 = 移动速度;
        }

        if (Data.目标)
        {
            // A charge needs a full timer and a target between 2 and 15 units away. 冲锋停止 is
            // distance / 7, so a target 14 units away gives 2 seconds of charge at 全局速度 and 移动速度
            // 1.
            if (冲锋间隔 >= 冲锋间隔上限 && Vector2.Distance(Data.目标.transform.position, transform.position) > 2 && Vector2.Distance(Data.目标.transform.position, transform.position) < 15)
            {
                Data.状态机 = "RUN";
                冲锋方向 = Data.目标.transform.position - transform.position;
                冲锋停止 = Vector2.Distance(Data.目标.transform.position, transform.position) / 7.0f;
                冲锋间隔 = 0f;
            }
            // Lerp with t = deltaTime turns the heading only part of the way toward the current
            // target direction each frame. The charge therefore curves after a moving target
            // rather than snapping onto it.
            冲锋方向 = Vector2.Lerp(冲锋方向, Data.目标.transform.position - transform.position, Time.deltaTime);
            if (Data.状态机 == "RUN")
            {
                if (冲锋方向.x > 0)
                {
                    Data.方向 = 1;
                }
                else
                {
                    Data.方向 = -1;
                }
                transform.Translate(冲锋方向.normalized * 移动速度 * Data.全局速度 * Data.移动速度  * Data.方向 * Time.deltaTime * Mathf.Sign(Data.方向), Space.World);
            }
            else
            {
                // Facing is frozen during ATTACK_RUN, so the finishing hit keeps the charge's
                // direction.
                if (Data.状态机 != "ATTACK_RUN")
                {
                    if (Data.目标.transform.position.x > transform.position.x)
                    {
                        Data.方向 = 1;
                    }
                    else
                    {
                        Data.方向 = -1;
                    }
                }
                transform.Translate((Data.目标.transform.position - transform.position).normalized * 移动速度 * Data.全局速度 * Data.移动速度 * Data.方向 * Time.deltaTime * Mathf.Sign(Data.方向), Space.World);
            }
        }
        else
        {
            // Losing the target mid-charge ends it at once in ATTACK_RUN and restarts the charge
            // timer. The unit then moves along its 阵营 direction while its speed decays.
            if (Data.状态机 == "RUN")
            {
                Data.状态机 = "ATTACK_RUN";
                冲锋间隔 = 0f;
            }
            if (Data.状态机 == "RUN")
            {
                
                    transform.Translate(冲锋方向.normalized * 移动速度 * Data.全局速度 * Data.移动速度 * Data.方向 * Time.deltaTime * Mathf.Sign(Data.方向), Space.World);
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
                transform.Translate(new Vector2(移动速度 * Data.全局速度 * Data.移动速度 * Data.方向, 0) * Time.deltaTime, Space.World);
            }
            
        }
        
    }

    void 索敌()
    {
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

        if (攻击间隔 < 攻击间隔上限)
        {
            攻击间隔 = 攻击间隔 + Time.deltaTime * Data.全局速度 * Data.攻击速度 ;
        }
        if (冲锋间隔 < 冲锋间隔上限)
        {
            冲锋间隔 = 冲锋间隔 + Time.deltaTime * Data.全局速度 * Data.攻击速度 ;
        }
        // 冲锋停止 counts down with 移动速度 while both timers above use 攻击速度, so a faster-moving unit's
        // charge ends sooner in real time.
        if (冲锋停止 > 0)
        {
            冲锋停止 = 冲锋停止 - Time.deltaTime * Data.全局速度 *Data.移动速度  ;
        }
        // Running out of charge time turns RUN into ATTACK_RUN. The impact is then dealt when the
        // animation fires its ATTACK_RUN frame event, and ATTACK_END sets STAND.
        if (冲锋停止 <= 0 && Data.状态机 == "RUN")
        {
            Data.状态机 = "ATTACK_RUN";
            冲锋间隔 = 0;
        }
    }

    void 攻击判定()
    {
        // Normal attacks do not start while paused (timeScale 0), or while a charge or its
        // finishing hit is in progress.
        if (Data.目标 && Time.timeScale > 0)
        {
            if (Data.状态机 != "RUN" && Data.状态机 != "ATTACK_RUN")
            {
                Zsx主属性 Data目标 = Data.目标.GetComponent<Zsx主属性>();
                if (((攻击间隔 >= 攻击间隔上限) && (Vector2.Distance(Data目标.transform.position, transform.position) < (攻击距离 + Data目标.碰撞体积))))
                {
                    Data.状态机 = "ATTACK";
                    攻击间隔 = 0;
                }
            }
        }


    }

    void 事件(string type, EventObject eventObject) //动画事件调用
    {
        switch (eventObject.name)
        {
            case "ATTACK":
                // The main hit re-checks the target, since it may have died or moved since ATTACK
                // began. Its reach is 2.5 × 攻击距离 plus this unit's own 碰撞体积.
                if (Data.目标 && Data.生命值 > 0)
                {
                    Zsx主属性 Data目标 = Data.目标.GetComponent<Zsx主属性>();
                    if (敌人判断(Data目标, false))
                    {
                        if (Vector2.Distance(Data目标.transform.position, transform.position) < (攻击距离 * 2.5f + Data.碰撞体积))
                        {
                            Data目标.伤害(攻击力 * Data.攻击力比率, 攻击属性, gameObject, false);
                        }
                    }
                }
                if (打击音效.Length != 0)
                {
                    int 音效 = UnityEngine.Random.Range(0, 打击音效.Length);
                    Destroy(Instantiate(打击音效[音效], transform.position, Quaternion.identity), 2f);
                }
                // The splash loop includes the main target when it is close enough, so that target
                // can be hit twice. With 攻击力 20 and 攻击力比率 1, it takes 20 plus 6.
                for (int 列表 = 0; 列表 < Game游戏属性.总单位.Count; 列表++)
                {
                    Zsx主属性 Data列表 = Game游戏属性.总单位[列表].GetComponent<Zsx主属性>();
                    if (敌人判断(Data列表, false))
                    {
                        if (Vector2.Distance(Data列表.transform.position, transform.position) < (攻击距离 * 1.75f + Data列表.碰撞体积))
                        {
                            Data列表.伤害(攻击力 * Data.攻击力比率 * 0.3f, 攻击属性, gameObject, false);
                            JT击退属性 击退对象 = Instantiate(击退, transform.position, Quaternion.identity).GetComponent<JT击退属性>();
                            击退对象.击退目标 = Data列表.gameObject;
                            击退对象.击退值 = 击退值;
                            击退对象.击退衰减 = 击退衰减;
                            击退对象.击退方向 = (Data列表.transform.position - transform.position).normalized;
                        }
                    }
                }
                break;

            case "ATTACK_RUN":
                for (int 列表 = 0; 列表 < Game游戏属性.总单位.Count; 列表++)
                {
                    Zsx主属性 Data列表 = Game游戏属性.总单位[列表].GetComponent<Zsx主属性>();
                    if (敌人判断(Data列表, false))
                    {
                        // A sound is spawned for each enemy that passes 敌人判断, before the distance
                        // test, so several can play at once.
                        if (打击音效.Length != 0)
                        {
                            int 音效 = UnityEngine.Random.Range(0, 打击音效.Length);
                            Destroy(Instantiate(打击音效[音效], transform.position, Quaternion.identity), 2f);
                        }
                        if (Vector2.Distance(Data列表.transform.position, transform.position) < (攻击距离 * 2.5f + Data列表.碰撞体积))
                        {
                            // Enemies inside 1.1 × 攻击距离 take full 撞击伤害, and those out to 2.5 ×
                            // take 40%. With 攻击距离 2, 撞击伤害 20 and 比率 1, that is 20 within 2.2 plus
                            // 碰撞体积 and 8 up to 5 plus 碰撞体积. All of them get a knockback object.
                            if (Vector2.Distance(Data列表.transform.position, transform.position) < (攻击距离 * 1.1f + Data列表.碰撞体积))
                            {
                                Data列表.伤害(撞击伤害 * Data.攻击力比率, 攻击属性, gameObject, false);
                            }
                            else
                            {
                                Data列表.伤害(撞击伤害 * Data.攻击力比率 * 0.4f, 攻击属性, gameObject, false);
                            }
                            JT击退属性 击退对象 = Instantiate(击退, transform.position, Quaternion.identity).GetComponent<JT击退属性>();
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

    bool 敌人判断(Zsx主属性 data,bool 判断距离)
    {
        // Every condition must hold, as each check only clears 开关; 脑子 also counts as an accepted
        // 碰撞属性. While in RUN it rejects anything within 3 + own 碰撞体积, so close enemies drop out of
        // targeting during a charge.
        bool 开关 = true;

        if (!(data.生命值 > 0))
        {
            开关 = false;
        }

        if (data.阵营 == Data.阵营 || 开关 == false)
        {
            开关 = false;
        }

        if (!(data.碰撞属性 == "地面" || data.碰撞属性 == "浮空" || data.碰撞属性 == "脑子") || 开关 == false)
        {
            开关 = false;
        }

        if (!(Vector2.Distance(data.transform.position, transform.position) < (视野 + Data.碰撞体积)) || 开关 == false)
        {
            开关 = false;
        }
        if (Data.状态机 == "RUN")
        {
            if (!(Vector2.Distance(data.transform.position, transform.position) > (3 + Data.碰撞体积)) || 开关 == false)
            {
                开关 = false;
            }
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
