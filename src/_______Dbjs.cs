/*
 * Drives one melee unit built on a DragonBones armature. It registers itself in the shared
 * Game游戏属性.总单位 list and rescans every half second for the nearest valid enemy. Each frame it runs
 * a string state machine held in Data.状态机 (STAND, WALK, ATTACK, FN, DEATH). Update resolves death
 * and rage first, then plays and paces the clip for the current state, and only while alive
 * handles draw order, cooldown, walking, the attack trigger and movement. Damage, the end of an
 * attack, the end of the rage clip and removal on death come from armature frame events. The first
 * time health falls below 60% of its maximum, a lethal hit included, the unit enters a one-time
 * rage that boosts speed and damage and removes the attack cooldown.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;
using static Game游戏属性;
#pragma warning disable IDE1006 // 命名样式
/// <summary>
/// Data (shared unit stats) and Arm (the armature) come from the Inspector and must be set before
/// Awake, which subscribes to Arm's events.
/// </summary>
public class 行为_读报僵尸Dbjs : MonoBehaviour {
    [Header("打击音效")]
    public GameObject[] 打击音效 = new GameObject[0];
    [Header("愤怒音效")]
    public GameObject[] 愤怒音效 = new GameObject[0];
    [Header("视野")]
    public float 视野 = 20;
    [Header("攻击")]
    public float 攻击力 = 10;
    public float 击退值 = 4;
    public float 击退衰减 = 15;
    /// <summary>
    /// Cooldown timer: 攻击冷却 counts it up toward 攻击间隔上限, and it resets to 0 when an attack starts;
    /// starting equal to the cap makes the first attack available at once.
    /// </summary>
    public float 攻击间隔 = 1;
    public float 攻击间隔上限 = 1;
    public float 攻击距离 = 2;
    public string 攻击属性 = "物理";
    public string 当前动画 = "";
    [Header("移动")]
    public Zsx主属性 Data;
    public UnityArmatureComponent Arm;
    public GameObject 击退;
    public float 移动速度上限 = 2;
    public float 加速度 = 1;
    public float 移动速度;
    /// <summary>
    /// One-shot rage flag; it is never cleared, so the rage branch in 死亡判断 and its stat changes run
    /// only once.
    /// </summary>
    public bool 愤怒;
    private void Awake() {
        Game游戏属性.总单位.Add(gameObject);
        Arm.AddDBEventListener("frameEvent", 事件);
        // Staggers the half-second scan by registration order, e.g. the 10th unit first scans
        // after 0.1 s, so units added together do not all scan on the same frame.
        InvokeRepeating("索敌", Game游戏属性.总单位.Count * 0.01f, 0.5f);
    }
    private void OnDestroy() {
        // Removes this unit from the shared list so scans and splash checks stop seeing it; the
        // DEATH frame event reaches here through Destroy.
        Game游戏属性.总单位.Remove(gameObject);
    }
    // Start is called before the first frame update
    void Start() {
        // Reach grows with unit size, e.g. 2 × size 1.5 = 3; this is applied once, so later size
        // changes do not rescale it.
        攻击距离 *= Data.尺寸;
    }

    // Update is called once per frame
    void Update() {
        Data.当前移动速度 = 移动速度;
        // Death and rage are resolved before the animation switch, so a state set here plays in
        // the same frame.
        死亡判断();
        动画切换();
        动画速度();
        if (Data.死亡 == false) {
            层次();
            攻击冷却();
            待机时移动();
            攻击判定();
            移动();
        }
    }
    void 层次() {
        // Lower y draws in front: y=1,x=0 gives -1000 and y=2 gives -2000; the x term, at a tenth
        // of the weight, orders units on the same row.
        Arm.sortingOrder = (int)(transform.position.y * -1000 + transform.position.x * -100);
    }
    void 待机时移动() {
        if (Data.目标) {
            // During the rage clip a dead target is kept, so the FN state is not cut short.
            if(Data.状态机 != "FN") {
                if (Data.目标.GetComponent<Zsx主属性>().生命值 <= 0) {
                    Data.状态机 = "STAND";
                    Data.目标 = null;
                }
            }
        }
        // ATTACK and FN are left alone so their clips can finish; animation events return them to
        // STAND.
        if (Data.状态机 != "ATTACK" && Data.状态机 != "FN" && Data.允许移动 == true) {
            Data.状态机 = "WALK";
            if (Data.目标) {
                Zsx主属性 目标 = Data.目标.GetComponent<Zsx主属性>();
                // The unit stops inside reach plus the target's collision size, the same test 攻击判定
                // uses to start an attack.
                if (Vector2.Distance(目标.transform.position, transform.position) < 攻击距离 + 目标.碰撞体积) {//前进时不移动
                    Data.状态机 = "STAND";
                }
            }
        }
    }
    void 死亡判断() {
        // Before rage, a lethal hit becomes health just under the 60% threshold, e.g. max 100
        // gives 59, so the next check enters rage instead of death.
        if (Data.生命值 <= 0 && 愤怒 == false) {//只能愤怒一次
            Data.生命值 = Data.生命值上限 * 0.6f - 1;
        }
        // Setting 攻击间隔上限 to 0 lets 攻击判定 start a new attack on any frame the target is in reach.
        if (Data.生命值 < Data.生命值上限 * 0.6f && 愤怒 == false) {//只能愤怒一次
            愤怒 = true;
            攻击间隔上限 = 0;
            移动速度上限 = 8;
            加速度 = 8;
            攻击力 *= 2.5f;
            Data.状态机 = "FN";
            if (愤怒音效.Length > 0) {
                int 随机 = Random.Range(0, 愤怒音效.Length);
                Destroy(Instantiate(愤怒音效[随机], transform.position, Quaternion.identity), 2);
            }
        }
        // A unit that has not raged was just lifted above zero, so only a raged unit reaches DEATH
        // here.
        if (Data.生命值 <= 0) {
            Data.死亡 = true;
            Data.状态机 = "DEATH";
        }
    }
    void 动画切换() {
        // Play is called only when the state string changes, so a clip is not restarted every
        // frame.
        if (当前动画 != Data.状态机) {
            当前动画 = Data.状态机;
            switch (当前动画) {
                case "STAND": {
                        // Integer Random.Range excludes its upper bound, so this always yields 1
                        // and each state has one clip.
                        int 随机 = Random.Range(1, 1 + 1);
                        if (愤怒 == false) {
                            switch (随机) { case 1: Arm.animation.Play("stand"); break; }
                        } else {
                            switch (随机) { case 1: Arm.animation.Play("stand_fn"); break; }
                        }
                    }
                    break;
                case "WALK": {
                        int 随机 = Random.Range(1, 1 + 1);
                        if (愤怒 == false) {
                            switch (随机) { case 1: Arm.animation.Play("walk"); break; }
                        } else {
                            switch (随机) { case 1: Arm.animation.Play("walk_fn"); break; }
                        }
                    }
                    break;
                case "FN": {
                        int 随机 = Random.Range(1, 1 + 1);
                        switch (随机) { case 1: Arm.animation.Play("fn"); break; }
                    }
                    break;
                case "ATTACK": {
                        int 随机 = Random.Range(1, 1 + 1);
                        if (愤怒 == false) {
                            switch (随机) { case 1: Arm.animation.Play("attack"); break; }
                        } else {
                            switch (随机) { case 1: Arm.animation.Play("attack_fn"); break; }
                        }
                    }
                    break;
                case "DEATH": {
                        int 随机 = Random.Range(1, 1 + 1);
                        switch (随机) { case 1: Arm.animation.Play("death"); break; }
                    }
                    break;
            }
        }
    }
    void 动画速度() {
        if (当前动画 == "ATTACK") {
            if (愤怒 == false) {
                Arm.animation.timeScale = Data.全局速度 * Data.攻击速度 * Random.Range(0.9f, 1.1f);
            } else {
                Arm.animation.timeScale = Data.全局速度 * Data.攻击速度 * Random.Range(0.9f, 1.1f);
            }
        }
        // These clips scale with the global and move-speed multipliers, plus ±10% jitter rerolled
        // every frame.
        if (当前动画 == "STAND" || 当前动画 == "DEATH" || 当前动画 == "FN") {
            Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * Random.Range(0.9f, 1.1f);
        }
        if (当前动画 == "WALK") {
            if (愤怒 == false) {
                // Walk playback follows the speed fraction, e.g. speed 1 of cap 2 plays at half
                // rate before jitter.
                Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * (移动速度 / 移动速度上限) * Random.Range(0.9f, 1.1f);
            } else {
                Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * (移动速度 / 移动速度上限) * Random.Range(0.9f, 1.1f) * 1.25f;
            }
        }
    }
    void 移动() {
        // Speed ramps up at 加速度 per second while walking and brakes at twice that rate otherwise,
        // clamped to [0, 移动速度上限].
        if (当前动画 == "WALK") {
            移动速度 += 加速度 * Time.deltaTime;
            if(移动速度 > 移动速度上限) {
                移动速度 = 移动速度上限;
            }
        } else {
            移动速度 -= 加速度 * Time.deltaTime * 2;
            if (移动速度 < 0) {
                移动速度 = 0;
            }
        }
        if (Data.目标) {
            if (Data.目标.transform.position.x > transform.position.x) {
                Data.方向 = 1;
            } else {
                Data.方向 = -1;
            }
            // For a 方向 of ±1, 方向 × Mathf.Sign(方向) is 1, so the step always points straight at the
            // target.
            transform.Translate((Data.目标.transform.position - transform.position).normalized * 移动速度 * Data.全局速度 * Data.移动速度 * Data.方向 * Time.deltaTime * Mathf.Sign(Data.方向), Space.World);
        } else {
            // With no target, faction 1 walks toward +x and every other faction toward -x.
            if (Data.阵营 == 1) {
                Data.方向 = 1;
            } else {
                Data.方向 = -1;
            }
            transform.Translate(new Vector2(移动速度 * Data.全局速度 * Data.移动速度 * Data.方向,0) * Time.deltaTime, Space.World);
        }
    }
    void 索敌() {
        // The target is kept while attacking, so a swing in progress does not lose it.
        if (Data.状态机 != "ATTACK") {
            Data.目标 = null;
        }
        // With the distance flag set, 敌人判断 accepts only units strictly closer than the current
        // target, so the loop ends on the nearest valid enemy.
        for (int i = 0; i < Game游戏属性.总单位.Count; i++) {
            Zsx主属性 敌人 = Game游戏属性.总单位[i].GetComponent<Zsx主属性>();
            if(敌人判断(敌人,true) == true) {
                Data.目标 = Game游戏属性.总单位[i];
            }
        }
    }
    void 攻击冷却() {
        if(攻击间隔 < 攻击间隔上限) {
            // Higher global or attack speed fills the cooldown faster, e.g. attack speed 2 fills a
            // 1 s cap in 0.5 s.
            攻击间隔 += Time.deltaTime * Data.全局速度 * Data.攻击速度;
        }
    }
    void 攻击判定() {
        if (Data.目标) {
            if (Data.状态机 != "FN") {
                Zsx主属性 敌人 = Data.目标.GetComponent<Zsx主属性>();
                // This only sets the state and resets the timer; damage waits for the clip's
                // ATTACK frame event.
                if (攻击间隔 >= 攻击间隔上限 && Vector2.Distance(敌人.transform.position, transform.position) < 攻击距离 + 敌人.碰撞体积) {
                    Data.状态机 = "ATTACK";
                    攻击间隔 = 0;
                }
            }
        }
    }
    void 事件(string type, EventObject eventObject) {
        switch (eventObject.name) {
            case "ATTACK": {
                    if (Data.目标) {
                        if (Data.生命值 > 0) {
                            Zsx主属性 敌人 = Data.目标.GetComponent<Zsx主属性>();
                            // The hit check allows 2.5 × reach plus own size, looser than the
                            // trigger range, so a target that shifted during the wind-up is still
                            // struck if it passes the other enemy tests.
                            if (敌人判断(敌人, false) == true && Vector2.Distance(敌人.transform.position, transform.position) < 攻击距离 * 2.5f + Data.碰撞体积) {
                                敌人.伤害(攻击力 * Data.攻击力比率, 攻击属性, gameObject);
                                // Knockback goes to a spawned JT击退属性 object aimed from this unit
                                // toward the target.
                                JT击退属性 击退脚本 = Instantiate(击退, transform.position, Quaternion.identity).GetComponent<JT击退属性>();
                                击退脚本.击退目标 = 敌人.gameObject;
                                击退脚本.击退值 = 击退值;
                                击退脚本.击退衰减 = 击退衰减;
                                击退脚本.击退方向 = (敌人.transform.position - transform.position).normalized;
                                if (打击音效.Length > 0) {
                                    int 随机 = Random.Range(0, 打击音效.Length);
                                    Destroy(Instantiate(打击音效[随机], transform.position, Quaternion.identity), 2);
                                }
                            }
                        }
                    }
                }
                break;
            case "ATTACK_END": {
                    Data.状态机 = "STAND";
                }
                break;
            case "FN": {
                    // The end of the rage clip returns to STAND, which lets 待机时移动 pick walking
                    // again.
                    Data.状态机 = "STAND";
                }
                break;
            case "DEATH": {
                    Destroy(gameObject);
                }
                break;
        }
    }
    /// <summary>
    /// A unit passes only if it is alive, in another faction, of the ground, floating or 脑子
    /// collision type, and within view plus own size; with 判断距离 set and a target held, it must also
    /// be strictly closer than that target.
    /// </summary>
    bool 敌人判断(Zsx主属性 data, bool 判断距离) {
        bool 判定 = true;
        if (!(data.生命值 > 0)) { 判定 = false; }
        if (data.阵营 == Data.阵营) { 判定 = false; }
        if (!(data.碰撞属性 == "地面" || data.碰撞属性 == "浮空" || data.碰撞属性 == "脑子")) { 判定 = false; }
        if (!(Vector2.Distance(data.transform.position, transform.position) < 视野 + Data.碰撞体积)) { 判定 = false; }
        if (Data.目标 && 判断距离 == true) {
            if (!(Vector2.Distance(data.transform.position, transform.position) < Vector2.Distance(Data.目标.transform.position, transform.position))) { 判定 = false; }
        }
        return 判定;
    }
}
