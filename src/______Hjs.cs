/*
 * Drives one unit each frame through a string state machine kept in Data.状态机, shared with the
 * unit's Zsx主属性 component. Awake adds the unit to the shared Game游戏属性.总单位 list and schedules 索敌,
 * which rescans that list every 0.5 s for the nearest valid enemy. Update checks for death, plays
 * and speeds the animation for the current state, then sets draw order, cooldown, the walk or
 * stand choice, the attack choice and movement. Damage comes from the DragonBones frame events
 * handled in 事件: ATTACK fires a bullet at the target, and ATTACK_JZ freezes, hurts and knocks back
 * every enemy nearby.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
public class 行为_槲寄生Hjs : MonoBehaviour
{
    public Zsx主属性 Data;
    public UnityArmatureComponent Arm;
    /// <summary>
    /// Prefab instantiated once per knockback; its JT击退属性 is filled in with target, strength and
    /// direction.
    /// </summary>
    public GameObject 击退;
    public GameObject 子弹;
    /// <summary>
    /// Current speed, ramped by 移动 between 0 and 移动速度上限, and also used to scale the walk animation.
    /// </summary>
    public float 移动速度;
    /// <summary>
    /// Sound prefabs are chosen at random; an empty array means no sound is spawned.
    /// </summary>
    public GameObject[] 射击音效 = new GameObject[] { };
    public GameObject[] 打击音效 = new GameObject[] { };
    public GameObject[] 冻结音效 = new GameObject[] { };
    private void Awake()
    {
        // Must pair with the Remove in OnDestroy, because every unit's target scan and the
        // ATTACK_JZ area hit iterate this shared list.
        Game游戏属性.总单位.Add(this.gameObject);
        this.Arm.AddDBEventListener("frameEvent", this.事件);
        // The first scan is delayed by list size times 0.01 s, so units spawned together spread
        // their scans across frames (the 30th registered unit waits 0.3 s); after that the scan
        // repeats every 0.5 s.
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
    /// Search radius for enemies, widened by this unit's own 碰撞体积 in 敌人判断.
    /// </summary>
    public float 视野 = 40;
    public float 攻击力 = 12;
    public float 子弹生命值 = 1;
    public float 子弹生命周期 = 2;
    public float 击退值 = 2;
    public float 击退衰减 = 15;
    /// <summary>
    /// Starts equal to the limit, so the first attack can happen at once; 攻击冷却 counts it up and
    /// each attack resets it to 0.
    /// </summary>
    public float 攻击间隔 = 1.5f;
    public float 攻击间隔上限 = 1.5f;
    public float 攻击距离 = 32;
    public string 攻击属性 = "物理";
    /// <summary>
    /// Starts empty, so it differs from any real state and the first Update always plays an
    /// animation.
    /// </summary>
    public string 当前动画 = "";
    public float 移动速度上限 = 1f;
    public float 加速度 = 1;
    void Update()
    {
        // Death is checked first so a unit at 0 生命值 switches to the DEATH animation this frame;
        // once dead, only the animation steps keep running.
        this.死亡判断();
        this.动画切换();
        this.动画速度();
        if (this.Data.死亡 == false)
        {
            this.层次();
            this.攻击冷却();
            this.待机时移动();
            // Runs after 待机时移动, so an attack choice overrides the WALK or STAND written just
            // before it in the same frame.
            this.攻击判定();
            this.移动();
        }
    }
    void 层次()
    {
        // Lower and further-left units get a higher order and are drawn in front: y = 2, x = 3
        // gives -2000 - 300 = -2300.
        this.Arm.sortingOrder = (int)((this.transform.position.y * -1000) + (this.transform.position.x * -100));
    }
    void 待机时移动()
    {
        // Attack states are left alone here and only end through the ATTACK_END frame event; any
        // other state defaults to WALK.
        if (this.Data.状态机 != "ATTACK" && this.Data.状态机 != "ATTACK_JZ" && this.Data.允许移动 == true)
        {
            this.Data.状态机 = "WALK";
            if (this.Data.目标)
            {
                Zsx主属性 目标 = this.Data.目标.GetComponent<Zsx主属性>();
                // Both limits must hold: with 攻击距离 32 the unit stands within 31 units, and a 碰撞体积
                // of 0 or more never widens that.
                if (Vector2.Distance(目标.transform.position, this.transform.position) < this.攻击距离 + 目标.碰撞体积 && Vector2.Distance(目标.transform.position, this.transform.position) < this.攻击距离 - 1)
                {
                    this.Data.状态机 = "STAND";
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
        // Plays only when the state changes, so the animation is not restarted every frame.
        if (this.当前动画 != this.Data.状态机)
        {
            this.当前动画 = this.Data.状态机;
            switch (this.当前动画)
            {
                case "STAND":
                    // Integer Random.Range excludes its maximum, so Random.Range(1, 2) is always 1
                    // and the animation always plays.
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
                    if (Random.Range(1, 2) == 1)
                    {
                        this.Arm.animation.Play("attack_jz");
                    }
                    break;
                case "DEATH":
                    // Returns 1 or 2, picking either death animation with equal chance.
                    switch (Random.Range(1, 3))
                    {
                        case 1:
                            this.Arm.animation.Play("death");
                            break;
                        case 2:
                            this.Arm.animation.Play("death2");
                            break;
                    }
                    break;
            }
        }
    }
    void 动画速度()
    {
        if (this.当前动画 == "ATTACK" || this.当前动画 == "ATTACK_JZ")
        {
            // A new random factor between 0.9 and 1.1 is drawn every frame.
            this.Arm.animation.timeScale = (this.Data.全局速度 * Data.攻击速度) * Random.Range(0.9f, 1.1f);
        }
        if (this.当前动画 == "STAND" || this.当前动画 == "DEATH")
        {
            this.Arm.animation.timeScale = (this.Data.全局速度 * Data.移动速度) * Random.Range(0.9f, 1.1f);
        }
        if (this.当前动画 == "WALK")
        {
            // The walk animation follows the current speed: 移动速度 0.5 with 上限 1 plays at half the
            // base rate.
            this.Arm.animation.timeScale = ((this.Data.全局速度 * Data.移动速度) * (this.移动速度 / this.移动速度上限)) * Random.Range(0.9f, 1.1f);
        }
    }
    void 移动()
    {
        // Clears this unit's own freeze buffs every frame while it is alive, so a freeze applied
        // by others lasts only until its next Update.
        this.Data.Buff_冻结 = 0;
        this.Data.Buff_冰冻减速 = 0;
        if (this.当前动画 == "WALK")
        {
            // Speeds up in WALK and slows down twice as fast otherwise: with 加速度 1 and 上限 1, full
            // speed takes 1 s and stopping takes 0.5 s.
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
            // 方向 is ±1, so 方向 times Mathf.Sign(方向) is 1 and the unit always moves straight toward
            // the target.
            this.transform.Translate((this.Data.目标.transform.position - this.transform.position).normalized * this.移动速度 * this.Data.全局速度 * this.Data.移动速度 * this.Data.方向 * Time.deltaTime * Mathf.Sign(this.Data.方向));
        }
        else
        {
            // With no target it walks along x: camp 1 moves right, every other camp moves left.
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
        // The target is kept during ATTACK so the ATTACK frame event, which needs 目标, still finds
        // one; in every other state, ATTACK_JZ included, it is rebuilt from nothing.
        if (this.Data.状态机 != "ATTACK")
        {
            this.Data.目标 = null;
        }
        // Each accepted unit becomes the target, and 敌人判断 with true then accepts only strictly
        // closer units, so the loop ends on the nearest enemy in view.
        for (int i = 0; i < Game游戏属性.总单位.Count; i++)
        {
            Zsx主属性 敌人 = Game游戏属性.总单位[i].GetComponent<Zsx主属性>();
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
            // Cooldown scales with speed: with limit 1.5 it refills in 1.5 s when both factors are
            // 1, or 0.75 s when their product is 2.
            this.攻击间隔 += Time.deltaTime * this.Data.全局速度 * this.Data.攻击速度;
        }
    }
    void 攻击判定()
    {
        if (this.Data.目标)
        {
            Zsx主属性 敌人 = this.Data.目标.GetComponent<Zsx主属性>();
            if (this.攻击间隔 >= this.攻击间隔上限)
            {
                if (Vector2.Distance(敌人.transform.position, this.transform.position) < this.攻击距离 + 敌人.碰撞体积)
                {
                    // Inside the attack range, enemies closer than 5 get the ATTACK_JZ area hit
                    // and all others a bullet.
                    if (Vector2.Distance(敌人.transform.position, this.transform.position) < 5)
                    {
                        this.Data.状态机 = "ATTACK_JZ";
                    }
                    else
                    {
                        this.Data.状态机 = "ATTACK";
                    }
                    this.攻击间隔 = 0;
                }
            }
        }
    }
    /// <summary>
    /// DragonBones calls this for each frame event of the playing animation; the event name, not
    /// 状态机, picks the action.
    /// </summary>
    void 事件(string type, EventObject eventObject)
    {
        switch (eventObject.name)
        {
            case "ATTACK":
                if (this.Data.目标)
                {
                    // Spawns 0.8 units ahead in the facing direction at the unit's own height.
                    GameObject sy = Instantiate(this.子弹, new Vector2(this.transform.position.x + (0.8f * this.Data.方向), this.transform.position.y), Quaternion.identity);
                    Zd子弹属性 b = sy.GetComponent<Zd子弹属性>();
                    b.阵营 = this.Data.阵营;
                    b.攻击力 = this.攻击力 * this.Data.攻击力比率;
                    b.击退值 = this.击退值;
                    b.击退衰减 = this.击退衰减;
                    b.方向 = (this.Data.目标.transform.position - this.transform.position).normalized;
                    b.生命值 = this.子弹生命值;
                    b.生命周期 = this.子弹生命周期;
                    b.速度 = 22;
                    b.高度 = 0.75f * this.Data.尺寸 + this.Data.高度;
                    b.最大高度 = 0.9f * this.Data.尺寸 + this.Data.高度;
                    float 目标高度 = this.Data.目标.GetComponent<Zsx主属性>().高度;
                    if (目标高度 != b.高度)
                    {
                        // The rise rate spreads the height gap over the flight time: 22 units at
                        // speed 22 take 1 s, so a gap of -1.5 gives -1.5 per second, then varied
                        // by 0.8 to 1.2.
                        b.高度速度 = ((目标高度 - b.高度) / (Vector2.Distance(this.Data.目标.transform.position, this.transform.position) / b.速度)) * Random.Range(0.8f, 1.2f);
                        if (b.高度 > 目标高度)
                        {
                            // The height cap is 1.25 times the larger of the start and target
                            // heights.
                            b.最大高度 = b.高度 * 1.25f;
                        }
                        else
                        {
                            b.最大高度 = 目标高度 * 1.25f;
                        }
                    }
                    // A negative x scale mirrors the bullet for units facing left.
                    b.transform.localScale = new Vector3(this.Data.尺寸 * this.Data.方向, this.Data.尺寸, this.Data.尺寸);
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
                if (this.打击音效.Length != 0)
                {
                    int 索引 = Random.Range(0, this.打击音效.Length);
                    GameObject cz = Instantiate(this.打击音效[索引], this.transform.position, Quaternion.identity);
                    Destroy(cz, 2);
                }
                // Area hit with no target needed: every registered enemy within 5 plus its 碰撞体积 is
                // frozen, hurt and knocked back.
                for (int i = 0; i < Game游戏属性.总单位.Count; i++)
                {
                    Zsx主属性 敌人 = Game游戏属性.总单位[i].GetComponent<Zsx主属性>();
                    // Passes false so every enemy in view qualifies, not only those nearer than
                    // the current target.
                    if (this.敌人判断(敌人, false) == true && Vector2.Distance(敌人.transform.position, this.transform.position) < 5 + 敌人.碰撞体积)
                    {
                        敌人.Buff_冻结 = 1;
                        敌人.Buff_冰冻减速 = 3;
                        // Closer enemies take 0.5 times the attack power and the rest 0.3: with
                        // 攻击力 12 and ratio 1, that is 6 or 3.6.
                        if (Vector2.Distance(敌人.transform.position, this.transform.position) < 2.5f + 敌人.碰撞体积)
                        {
                            敌人.伤害(this.攻击力 * this.Data.攻击力比率 * 0.5f, this.攻击属性, this.gameObject);
                        }
                        else
                        {
                            敌人.伤害(this.攻击力 * this.Data.攻击力比率 * 0.3f, this.攻击属性, this.gameObject);
                        }
                        GameObject 击退体 = Instantiate(this.击退, this.transform.position, Quaternion.identity);
                        JT击退属性 KT = 击退体.GetComponent<JT击退属性>();
                        KT.击退目标 = 敌人.gameObject;
                        // Knockback here is three times the bullet's.
                        KT.击退值 = this.击退值 * 3;
                        KT.击退衰减 = this.击退衰减;
                        KT.击退方向 = (敌人.transform.position - this.transform.position).normalized;
                        if (this.打击音效.Length != 0)
                        {
                            int 索引1 = Random.Range(0, this.打击音效.Length);
                            GameObject cz1 = Instantiate(this.打击音效[索引1], this.transform.position, Quaternion.identity);
                            Destroy(cz1, 2);
                        }
                        if (this.冻结音效.Length != 0)
                        {
                            int 索引1 = Random.Range(0, this.冻结音效.Length);
                            GameObject cz1 = Instantiate(this.冻结音效[索引1], this.transform.position, Quaternion.identity);
                            Destroy(cz1, 2);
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
    /// Returns false once any rule fails: a dead unit, the same camp, a 碰撞属性 other than the three
    /// listed, or a distance at or beyond 视野 plus this unit's 碰撞体积.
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
        // pass, which is what makes 索敌 choose the nearest.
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
