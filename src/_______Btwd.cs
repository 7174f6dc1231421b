/*
 * Drives another unit with the same registration, 0.5 s enemy scan, string state machine and
 * Update order as the unit above, but with its own tuning and a different attack split. Once half
 * the cooldown has refilled, a ground or 浮空 enemy right beside it triggers ATTACK_JZ; once the
 * full cooldown has refilled, any enemy in range triggers ATTACK, a bullet fired at the target.
 * The frame events in 事件 carry out those attacks: ATTACK_JZ is a single-target hit on the current
 * target, and ATTACK_END and DEATH return to STAND and destroy the object. Unlike the unit above,
 * its movement does not clear its own freeze buffs.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
public class 行为_暴徒豌豆Btwd : MonoBehaviour
{
    public Zsx主属性 Data;
    public UnityArmatureComponent Arm;
    public GameObject 击退;
    public GameObject 子弹;
    public float 移动速度;
    public GameObject[] 射击音效 = new GameObject[] { };
    public GameObject[] 打击音效 = new GameObject[] { };
    private void Awake()
    {
        // Must pair with the Remove in OnDestroy, because every unit's scan iterates this shared
        // list.
        Game游戏属性.总单位.Add(this.gameObject);
        this.Arm.AddDBEventListener("frameEvent", this.事件);
        // The first scan is delayed by list size times 0.01 s, so simultaneous spawns spread their
        // scans; after that it repeats every 0.5 s.
        InvokeRepeating("索敌", Game游戏属性.总单位.Count * 0.01f, 0.5f);
    }
    private void OnDestroy()
    {
        Game游戏属性.总单位.Remove(this.gameObject);
    }
    void Start()
    {

    }
    /// <summary>
    /// A short search radius of 10 plus this unit's 碰撞体积, well under its 攻击距离 of 20.
    /// </summary>
    public float 视野 = 10;
    public float 攻击力 = 40;
    public float 子弹生命值 = 1;
    public float 子弹生命周期 = 1;
    public float 击退值 = 12;
    public float 击退衰减 = 15;
    /// <summary>
    /// Starts at the limit, so the first attack is available at once.
    /// </summary>
    public float 攻击间隔 = 1.5f;
    public float 攻击间隔上限 = 1.5f;
    public float 攻击距离 = 20;
    public string 攻击属性 = "物理";
    public string 当前动画 = "";
    public float 移动速度上限 = 1f;
    public float 加速度 = 1;
    void Update()
    {
        // Death is checked first so the DEATH animation starts this frame; a dead unit only
        // updates its animation.
        this.死亡判断();
        this.动画切换();
        this.动画速度();
        if (this.Data.死亡 == false)
        {
            this.层次();
            this.攻击冷却();
            this.待机时移动();
            // Runs after 待机时移动, so an attack choice overrides that step's WALK or STAND in the
            // same frame.
            this.攻击判定();
            this.移动();
        }
    }
    void 层次()
    {
        // Lower and further-left units get a higher order and are drawn in front: y = 1, x = 2
        // gives -1200.
        this.Arm.sortingOrder = (int)((this.transform.position.y * -1000) + (this.transform.position.x * -100));
    }
    void 待机时移动()
    {
        // Attack states persist until the ATTACK_END frame event; every other state defaults to
        // WALK.
        if (this.Data.状态机 != "ATTACK" && this.Data.状态机 != "ATTACK_JZ" && this.Data.允许移动 == true)
        {
            this.Data.状态机 = "WALK";
            if (this.Data.目标)
            {
                Zsx主属性 目标 = this.Data.目标.GetComponent<Zsx主属性>();
                if (Vector2.Distance(目标.transform.position, this.transform.position) < this.攻击距离 + 目标.碰撞体积)
                {
                    // Inside the attack range it keeps walking while the target is between 1 and 8
                    // units away, closing in for the melee hit; otherwise it stands and shoots.
                    if (Vector2.Distance(目标.transform.position, this.transform.position) < 8 && Vector2.Distance(目标.transform.position, this.transform.position) > 1)
                    {
                        this.Data.状态机 = "WALK";
                    }
                    else
                    {
                        this.Data.状态机 = "STAND";
                    }
                }
            }
        }
    }
    void 死亡判断()
    {
        if (this.Data.生命值 <= 0)
        {
            this.Data.死亡 = true;
            this.Data.状态机 = "DEATH";
        }
    }
    void 动画切换()
    {
        if (this.当前动画 != this.Data.状态机)
        {
            this.当前动画 = this.Data.状态机;
            switch (this.当前动画)
            {
                case "STAND":
                    // Integer Random.Range excludes its maximum, so this is always 1 and the
                    // animation always plays.
                    if (Random.Range(1, 2) == 1)
                    {
                        this.Arm.animation.Play("stand");
                    }
                    break;
                case "WALK":
                    if (Random.Range(1, 2) == 1)
                    {
                        this.Arm.animation.Play("walk");
                    }
                    break;
                case "ATTACK":
                    if (Random.Range(1, 2) == 1)
                    {
                        this.Arm.animation.Play("attack");
                    }
                    break;
                case "ATTACK_JZ":
                    // Returns 1 or 2, so either melee animation plays with equal chance.
                    switch (Random.Range(1, 3))
                    {
                        case 1:
                            this.Arm.animation.Play("attack_jz");
                            break;
                        case 2:
                            this.Arm.animation.Play("attack_jz2");
                            break;
                    }
                    break;
                case "DEATH":
                    if (Random.Range(1, 2) == 1)
                    {
                        this.Arm.animation.Play("death");
                    }
                    break;
            }
        }
    }
    void 动画速度()
    {
        if (this.当前动画 == "ATTACK" || this.当前动画 == "ATTACK_JZ")
        {
            this.Arm.animation.timeScale = (this.Data.全局速度 * Data.攻击速度) * Random.Range(0.9f, 1.1f);
        }
        if (this.当前动画 == "STAND" || this.当前动画 == "DEATH")
        {
            this.Arm.animation.timeScale = (this.Data.全局速度 * Data.移动速度) * Random.Range(0.9f, 1.1f);
        }
        if (this.当前动画 == "WALK")
        {
            // Walking plays at 0.6 to 0.8 of the base rate, also scaled by current over maximum
            // speed.
            this.Arm.animation.timeScale = ((this.Data.全局速度 * Data.移动速度) * (this.移动速度 / this.移动速度上限)) * Random.Range(0.6f, 0.8f);
        }
    }
    void 移动()
    {
        if (this.当前动画 == "WALK")
        {
            // Speeds up in WALK and slows down twice as fast otherwise: with 加速度 1 and 上限 1, full
            // speed takes 1 s and stopping 0.5 s.
            this.移动速度 += (加速度 * Time.deltaTime);
            if (this.移动速度 > 移动速度上限)
            {
                this.移动速度 = 移动速度上限;
            }
        }
        else
        {
            this.移动速度 -= (加速度 * Time.deltaTime * 2);
            if (this.移动速度 < 0)
            {
                this.移动速度 = 0;
            }
        }
        if (this.Data.目标)
        {
            if (this.Data.目标.transform.position.x > this.transform.position.x)
            {
                this.Data.方向 = 1;
            }
            else
            {
                this.Data.方向 = -1;
            }
            // 方向 times Mathf.Sign(方向) is 1, so the unit moves straight toward its target.
            this.transform.Translate((this.Data.目标.transform.position - this.transform.position).normalized * this.移动速度 * this.Data.全局速度 * this.Data.移动速度 * this.Data.方向 * Time.deltaTime * Mathf.Sign(this.Data.方向));
        }
        else
        {
            // With no target it walks along x: camp 1 moves right, other camps move left.
            if (this.Data.阵营 == 1)
            {
                this.Data.方向 = 1;
            }
            else
            {
                this.Data.方向 = -1;
            }
            this.transform.Translate(new Vector2(this.移动速度 * this.Data.全局速度 * this.Data.移动速度 * this.Data.方向, 0) * Time.deltaTime);
        }
    }
    void 索敌()
    {
        // The target is kept only during ATTACK, so the bullet event still has one; otherwise the
        // nearest valid enemy is chosen from scratch.
        if (this.Data.状态机 != "ATTACK")
        {
            this.Data.目标 = null;
        }
        for (int i = 0; i < Game游戏属性.总单位.Count; i++)
        {
            Zsx主属性 敌人 = Game游戏属性.总单位[i].GetComponent<Zsx主属性>();
            // Each hit becomes the target and later candidates must be strictly closer, so the
            // loop ends on the nearest enemy in view.
            if (this.敌人判断(敌人, true) == true)
            {
                this.Data.目标 = Game游戏属性.总单位[i];
            }
        }
    }
    void 攻击冷却()
    {
        if (this.攻击间隔 < this.攻击间隔上限)
        {
            this.攻击间隔 += Time.deltaTime * this.Data.全局速度 * this.Data.攻击速度;
        }
    }
    void 攻击判定()
    {
        if (this.Data.目标)
        {
            Zsx主属性 敌人 = this.Data.目标.GetComponent<Zsx主属性>();
            // Melee needs only half the cooldown: with limit 1.5 and speed factors of 1, it can
            // strike 0.75 s after the last attack.
            if (this.攻击间隔 >= this.攻击间隔上限 * 0.5f)
            {
                if (Vector2.Distance(敌人.transform.position, this.transform.position) < this.攻击距离 + 敌人.碰撞体积)
                {
                    // Melee needs the target within 2 plus its 碰撞体积 and a 碰撞属性 of 地面 or 浮空; 空中
                    // targets are only shot.
                    if (Vector2.Distance(敌人.transform.position, this.transform.position) < 2 + 敌人.碰撞体积)
                    {
                        if (敌人.碰撞属性 == "地面" || 敌人.碰撞属性 == "浮空")
                        {
                            this.Data.状态机 = "ATTACK_JZ";
                            // Resetting here also stops the full-cooldown check below from
                            // replacing ATTACK_JZ in the same frame.
                            this.攻击间隔 = 0;
                        }
                    }
                }
            }
            // Once the full cooldown has refilled, any target in range gets the ranged attack.
            if (this.攻击间隔 >= this.攻击间隔上限)
            {
                if (Vector2.Distance(敌人.transform.position, this.transform.position) < this.攻击距离 + 敌人.碰撞体积)
                {
                    this.Data.状态机 = "ATTACK";
                    this.攻击间隔 = 0;
                }
            }
        }
    }
    void 事件(string type, EventObject eventObject)
    {
        switch (eventObject.name)
        {
            case "ATTACK":
                if (this.Data.目标)
                {
                    // Spawns 1.5 units ahead in the facing direction.
                    GameObject sy = Instantiate(this.子弹, new Vector2(this.transform.position.x + (1.5f * this.Data.方向), this.transform.position.y), Quaternion.identity);
                    Zd子弹属性 b = sy.GetComponent<Zd子弹属性>();
                    b.阵营 = this.Data.阵营;
                    b.攻击力 = this.攻击力 * this.Data.攻击力比率;
                    b.击退值 = this.击退值;
                    b.击退衰减 = this.击退衰减;
                    // Aims from the spawned bullet's position rather than the unit's.
                    b.方向 = (this.Data.目标.transform.position - b.transform.position).normalized;
                    b.生命值 = this.子弹生命值;
                    b.生命周期 = this.子弹生命周期;
                    b.速度 = 22;
                    // Fires from 1.5 times 尺寸 above the unit's height, with a cap of 2 times 尺寸.
                    b.高度 = 1.5f * this.Data.尺寸 + this.Data.高度;
                    b.最大高度 = 2f * this.Data.尺寸 + this.Data.高度;
                    float 目标高度 = this.Data.目标.GetComponent<Zsx主属性>().高度;
                    if (目标高度 != b.高度)
                    {
                        // The rise rate spreads the height gap over the flight time, distance
                        // divided by speed 22, then varied by 0.8 to 1.2.
                        b.高度速度 = ((目标高度 - b.高度) / (Vector2.Distance(this.Data.目标.transform.position, this.transform.position) / b.速度)) * Random.Range(0.8f, 1.2f);
                        if (b.高度 > 目标高度)
                        {
                            // The height cap becomes 1.25 times the larger of the start and target
                            // heights.
                            b.最大高度 = b.高度 * 1.25f;
                        }
                        else
                        {
                            b.最大高度 = 目标高度 * 1.25f;
                        }
                    }
                    // Twice this unit's 尺寸; a negative x mirrors the bullet when facing left.
                    b.transform.localScale = new Vector3(this.Data.尺寸 * 2 * this.Data.方向, this.Data.尺寸 * 2, this.Data.尺寸 * 2);
                    if (b.身体)
                    {
                        b.身体.transform.position = new Vector2(this.transform.position.x, this.transform.position.y + b.高度);
                    }
                    if (this.射击音效.Length != 0)
                    {
                        int 索引 = Random.Range(0, this.射击音效.Length);
                        GameObject cz = Instantiate(this.射击音效[索引], this.transform.position, Quaternion.identity);
                        Destroy(cz, 2);
                    }
                }
                break;
            case "ATTACK_JZ":
                if (this.Data.目标)
                {
                    // Hits only the current target, and only while this unit is still alive.
                    if (this.Data.目标 && this.Data.生命值 > 0)
                    {
                        Zsx主属性 敌人 = this.Data.目标.GetComponent<Zsx主属性>();
                        // The reach is 攻击距离 times 2.5 plus this unit's own 碰撞体积, which is 50 plus
                        // that volume with 攻击距离 20.
                        if (this.敌人判断(敌人, false) == true && Vector2.Distance(敌人.transform.position, this.transform.position) < this.攻击距离 * 2.5f + this.Data.碰撞体积)
                        {
                            // Deals 0.6 times the attack power: 40 with ratio 1 gives 24, with
                            // knockback at full 击退值.
                            敌人.伤害(this.攻击力 * this.Data.攻击力比率 * 0.6f, this.攻击属性, this.gameObject);
                            GameObject 击退体 = Instantiate(this.击退, this.transform.position, Quaternion.identity);
                            JT击退属性 KT = 击退体.GetComponent<JT击退属性>();
                            KT.击退目标 = 敌人.gameObject;
                            KT.击退值 = this.击退值;
                            KT.击退衰减 = this.击退衰减;
                            KT.击退方向 = (敌人.transform.position - this.transform.position).normalized;
                            if (this.打击音效.Length != 0)
                            {
                                int 索引 = Random.Range(0, this.打击音效.Length);
                                GameObject cz = Instantiate(this.打击音效[索引], this.transform.position, Quaternion.identity);
                                Destroy(cz, 2);
                            }
                        }
                    }
                }
                break;
            case "ATTACK_END":
                this.Data.状态机 = "STAND";
                break;
            case "DEATH":
                // Destroying the object runs OnDestroy, which removes it from the shared list.
                Destroy(this.gameObject);
                break;
        }
    }
    /// <summary>
    /// Returns false once any rule fails: a dead unit, the same camp, a 碰撞属性 other than 地面, 浮空 or
    /// 空中, or a distance at or beyond 视野 plus own 碰撞体积.
    /// </summary>
    bool 敌人判断(Zsx主属性 data, bool 判断距离)
    {
        bool 返回 = true;
        if (data.生命值 <= 0 && 返回 == true)
        {
            返回 = false;
        }
        if (data.阵营 == this.Data.阵营 && 返回 == true)
        {
            返回 = false;
        }
        if ((data.碰撞属性 != "地面" && data.碰撞属性 != "浮空" && data.碰撞属性 != "空中") && 返回 == true)
        {
            返回 = false;
        }
        if (Vector2.Distance(data.transform.position, this.transform.position) >= this.视野 + this.Data.碰撞体积 && 返回 == true)
        {
            返回 = false;
        }
        // With 判断距离 true and a target present, only units strictly closer than the current target
        // pass.
        if (this.Data.目标 && 判断距离)
        {
            if (Vector2.Distance(data.transform.position, this.transform.position) >= Vector2.Distance(this.Data.目标.transform.position, this.transform.position) && 返回 == true)
            {
                返回 = false;
            }
        }
        return 返回;
    }
}
