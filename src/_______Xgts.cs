/*
 * Drives one ranged throwing unit on a DragonBones armature. It uses the melee unit's scheme of
 * scanning, cooldown and draw order, but it keeps its distance rather than closing in. Update
 * resolves death, switches and paces the clip, and while alive runs the cooldown, the
 * STAND/WALK/WALK_BACK choice, the attack trigger and movement. Movement speed is signed: positive
 * walks toward the target and negative backs away. The ATTACK frame event spawns a bullet prefab
 * and fills its Zd子弹属性 with faction, damage, knockback, direction, speed and a vertical launch
 * profile: a fast straight shot at raised targets, a high lob otherwise.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;
using static Game游戏属性;

public class 行为_西瓜投手Xgts : MonoBehaviour {
    [Header("打击音效")]
    public GameObject[] 打击音效 = new GameObject[0];
    [Header("视野")]
    public float 视野 = 20;
    [Header("攻击")]
    public float 攻击力 = 20;
    public float 子弹生命值 = 10;
    public float 击退值 = 9;
    public float 击退衰减 = 15;
    /// <summary>
    /// The cooldown starts full, so the first throw can begin as soon as a target is in reach.
    /// </summary>
    public float 攻击间隔 = 4;
    public float 攻击间隔上限 = 4;
    public float 攻击距离 = 14;
    public string 攻击属性 = "物理";
    public string 当前动画 = "";
    [Header("移动")]
    public Zsx主属性 Data;
    public UnityArmatureComponent Arm;
    public GameObject 击退;
    public float 移动速度上限 = 1;
    public float 加速度 = 1;
    public float 移动速度;
    public GameObject 子弹;
    // Use this for initialization
    void Awake() {
        Game游戏属性.总单位.Add(gameObject);
        Arm.AddDBEventListener("frameEvent", 事件);
        // Staggers the half-second scan by registration order, so units added together scan on
        // different frames.
        InvokeRepeating("索敌", Game游戏属性.总单位.Count * 0.01f, 0.5f);
    }
    private void OnDestroy() {
        Game游戏属性.总单位.Remove(gameObject);
    }
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        Data.当前移动速度 = 移动速度;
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
        Arm.sortingOrder = (int)(transform.position.y * -1000 + transform.position.x * -100);
    }
    void 待机时移动() {
        // There is no rage state here, so only ATTACK keeps its clip from being replaced.
        if (Data.状态机 != "ATTACK" && Data.允许移动 == true) {
            Data.状态机 = "WALK";
            if (Data.目标) {
                Zsx主属性 目标 = Data.目标.GetComponent<Zsx主属性>();
                // Inside reach plus target size the unit stops, and closer than reach minus 1 it
                // backs off; with reach 14 and size 0.5, a target at 15 means walk, 13.5 means
                // stand and 12.5 means walk back.
                if (Vector2.Distance(目标.transform.position, transform.position) < 攻击距离 + 目标.碰撞体积) {//前进时不移动
                    if (Vector2.Distance(目标.transform.position, transform.position) < 攻击距离 - 1) {
                        Data.状态机 = "WALK_BACK";
                    } else {
                        Data.状态机 = "STAND";
                    }
                }
            }
        }
    }
    void 死亡判断() {
        // There is no second life: zero health goes straight to DEATH.
        if (Data.生命值 <= 0) {
            Data.死亡 = true;
            Data.状态机 = "DEATH";
        }
    }
    void 动画切换() {
        if (当前动画 != Data.状态机) {
            当前动画 = Data.状态机;
            switch (当前动画) {
                case "STAND": {
                        int 随机 = Random.Range(1, 1 + 1);
                        switch (随机) { case 1: Arm.animation.Play("stand"); break; }
                    }
                    break;
                case "WALK": {
                        int 随机 = Random.Range(1, 1 + 1);
                        switch (随机) { case 1: Arm.animation.Play("walk"); break; }
                    }
                    break;
                case "WALK_BACK": {
                        int 随机 = Random.Range(1, 1 + 1);
                        switch (随机) { case 1: Arm.animation.Play("walk_back"); break; }
                    }
                    break;
                case "ATTACK": {
                        int 随机 = Random.Range(1, 1 + 1);
                        switch (随机) { case 1: Arm.animation.Play("attack"); break; }
                    }
                    break;
                case "DEATH": {
                        // The integer range excludes the top, so death picks one of two clips at
                        // random.
                        int 随机 = Random.Range(1, 2 + 1);
                        switch (随机) { case 1: Arm.animation.Play("death"); break; case 2: Arm.animation.Play("death2"); break; }
                    }
                    break;
            }
        }
    }
    void 动画速度() {
        if (当前动画 == "ATTACK") {
            Arm.animation.timeScale = Data.全局速度 * Data.攻击速度 * Random.Range(0.9f, 1.1f);
        }
        if (当前动画 == "STAND" || 当前动画 == "DEATH") {
            Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * Random.Range(0.9f, 1.1f);
        }
        if (当前动画 == "WALK") {
            // Walk cycles play at 50–70% of the speed fraction, e.g. speed 1 of cap 1 gives
            // 0.5–0.7.
            Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * (移动速度 / 移动速度上限) * Random.Range(0.5f, 0.7f);
        }
        if (当前动画 == "WALK_BACK") {
            // Backing speed is negative, so the -1 keeps the time scale positive while retreating,
            // e.g. speed -1 of cap 1 gives 0.5–0.7.
            Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * (移动速度 / 移动速度上限) * Random.Range(0.5f, 0.7f) * -1;
        }
    }
    void 移动() {
        // Two clamped passes keep speed signed: WALK ramps up to +cap, WALK_BACK ramps down at
        // double rate to -cap, and any other state drives speed toward 0 from either side and pins
        // it there.
        if (当前动画 == "WALK") {
            移动速度 += 加速度 * Time.deltaTime;
            if (移动速度 > 移动速度上限) {
                移动速度 = 移动速度上限;
            }
        } else if (当前动画 != "WALK_BACK") {
            移动速度 -= 加速度 * Time.deltaTime * 2;
            if (移动速度 < 0) {
                移动速度 = 0;
            }
        }
        // Coming out of WALK, positive speed first falls through 0, so the unit slows before it
        // reverses.
        if (当前动画 == "WALK_BACK") {
            移动速度 -= 加速度 * Time.deltaTime * 2;
            if (移动速度 < 移动速度上限 * -1) {
                移动速度 = 移动速度上限 * -1;
            }
        } else if (当前动画 != "WALK") {
            移动速度 += 加速度 * Time.deltaTime * 2;
            if (移动速度 > 0) {
                移动速度 = 0;
            }
        }
        if (Data.目标) {
            if (Data.目标.transform.position.x > transform.position.x) {
                Data.方向 = 1;
            } else {
                Data.方向 = -1;
            }
            // A negative speed moves the unit directly away from the target along the same line.
            transform.Translate((Data.目标.transform.position - transform.position).normalized * 移动速度 * Data.全局速度 * Data.移动速度 * Data.方向 * Time.deltaTime * Mathf.Sign(Data.方向), Space.World);
        } else {
            if (Data.阵营 == 1) {
                Data.方向 = 1;
            } else {
                Data.方向 = -1;
            }
            transform.Translate(new Vector2(移动速度 * Data.全局速度 * Data.移动速度 * Data.方向, 0) * Time.deltaTime, Space.World);
        }
    }
    void 索敌() {
        // The target is kept while a throw is in progress; otherwise the scan starts fresh.
        if (Data.状态机 != "ATTACK") {
            Data.目标 = null;
        }
        for (int i = 0; i < Game游戏属性.总单位.Count; i++) {
            Zsx主属性 敌人 = Game游戏属性.总单位[i].GetComponent<Zsx主属性>();
            if (敌人判断(敌人, true) == true) {
                Data.目标 = Game游戏属性.总单位[i];
            }
        }
    }
    void 攻击冷却() {
        if (攻击间隔 < 攻击间隔上限) {
            攻击间隔 += Time.deltaTime * Data.全局速度 * Data.攻击速度;
        }
    }
    void 攻击判定() {
        if (Data.目标) {
            Zsx主属性 敌人 = Data.目标.GetComponent<Zsx主属性>();
            // Unlike the melee unit there is no FN check; a throw starts whenever the cooldown is
            // full and the target is within reach plus its size.
            if (攻击间隔 >= 攻击间隔上限 && Vector2.Distance(敌人.transform.position, transform.position) < 攻击距离 + 敌人.碰撞体积) {
                Data.状态机 = "ATTACK";
                攻击间隔 = 0;
            }
        }
    }
    void 事件(string type, EventObject eventObject) {
        switch (eventObject.name) {
            case "ATTACK": {
                    if (Data.目标) {
                        // The bullet appears 0.5 units ahead on the facing side, e.g. facing -1
                        // spawns it at x - 0.5.
                        GameObject 顶尖子弹 = Instantiate(子弹, new Vector2(transform.position.x + 0.5f * Data.方向, transform.position.y), Quaternion.identity);
                        Zd子弹属性 子弹脚本 = 顶尖子弹.GetComponent<Zd子弹属性>();
                        子弹脚本.阵营 = Data.阵营;
                        子弹脚本.攻击力 = 攻击力 * Data.攻击力比率;
                        子弹脚本.击退值 = 击退值;
                        子弹脚本.击退衰减 = 击退衰减;
                        子弹脚本.方向 = (Data.目标.transform.position - transform.position).normalized;
                        子弹脚本.生命值 = 子弹生命值;
                        子弹脚本.高度 = 1.5f * Data.尺寸;
                        // Ground speed equals the distance, covering it in about one second, minus
                        // the target's current move speed and scaled by 0.9–1.0; e.g. distance 10
                        // and target speed 2 give 8 × ~0.95 = 7.6.
                        子弹脚本.速度 = (Vector2.Distance(transform.position, Data.目标.transform.position) - Data.目标.GetComponent<Zsx主属性>().当前移动速度) * Random.Range(0.9f, 1f);
                        float 目标高度 = Data.目标.GetComponent<Zsx主属性>().高度;
                        // Targets at height 0.2 or more get a straight shot at speed 20, with the
                        // arc turned off on whichever watermelon behaviour the first child
                        // carries.
                        if (目标高度 >= 0.2f) {
                            子弹脚本.速度 = 20;
                            if (顶尖子弹.transform.GetChild(0).GetComponent<行为_西瓜子弹Xgzd>()) {
                                顶尖子弹.transform.GetChild(0).GetComponent<行为_西瓜子弹Xgzd>().抛物线 = false;
                            }
                            if (顶尖子弹.transform.GetChild(0).GetComponent<行为_冰西瓜子弹Bxgzd>()) {
                                顶尖子弹.transform.GetChild(0).GetComponent<行为_冰西瓜子弹Bxgzd>().抛物线 = false;
                            }
                            // Vertical speed is set to reach the target's height on arrival:
                            // launch 1.5, target 3 and distance 10 give a 0.5 s flight and 1.5/0.5
                            // = 3 per second, before the 0.9–1.0 factor.
                            子弹脚本.高度速度 = (目标高度 - 1.5f * Data.尺寸) / (Vector2.Distance(Data.目标.transform.position, transform.position) / 子弹脚本.速度) * Random.Range(0.9f, 1f);
                            // Max height is the higher of launch and target height; the bullet
                            // ends itself above 1.2 × this value.
                            if (1.5f * Data.尺寸 > 目标高度) {
                                子弹脚本.最大高度 = 1.5f * Data.尺寸;
                            } else {
                                子弹脚本.最大高度 = 目标高度;
                            }
                        } else {
                            // Low targets get a lob: upward speed 19 × size against a downward
                            // pull of 40 × size, under a 20 × size ceiling.
                            if (顶尖子弹.transform.GetChild(0).GetComponent<行为_西瓜子弹Xgzd>()) {
                                顶尖子弹.transform.GetChild(0).GetComponent<行为_西瓜子弹Xgzd>().高度加速度 = 40 * Data.尺寸;
                            }
                            if (顶尖子弹.transform.GetChild(0).GetComponent<行为_冰西瓜子弹Bxgzd>()) {
                                顶尖子弹.transform.GetChild(0).GetComponent<行为_冰西瓜子弹Bxgzd>().高度加速度 = 40 * Data.尺寸;
                            }
                            子弹脚本.最大高度 = 20 * Data.尺寸;
                            子弹脚本.高度速度 = 20 * Data.尺寸 - Data.尺寸;
                        }
                        // A negative x scale mirrors the bullet when the unit faces left.
                        子弹脚本.transform.localScale = new Vector3(Data.尺寸 * Data.方向, Data.尺寸, Data.尺寸);
                        if (子弹脚本.身体) {
                            // The bullet body is lifted to the launch height so it starts level
                            // with the throw.
                            子弹脚本.身体.transform.position = new Vector2(transform.position.x, transform.position.y + 子弹脚本.高度);
                        }
                        if (打击音效.Length > 0) {
                            int 随机 = Random.Range(0, 打击音效.Length);
                            Destroy(Instantiate(打击音效[随机], transform.position, Quaternion.identity), 2);
                        }
                    }
                    break;
                }
            case "ATTACK_END": {
                    // The end of the throw clip returns to STAND so the movement logic resumes.
                    Data.状态机 = "STAND";
                }
                break;
            case "DEATH": {
                    // Destroy runs OnDestroy, which removes the unit from 总单位.
                    Destroy(gameObject);
                }
                break;
        }
    }
    bool 敌人判断(Zsx主属性 data, bool 判断距离) {
        bool 判定 = true;
        if (!(data.生命值 > 0)) { 判定 = false; }
        if (data.阵营 == Data.阵营) { 判定 = false; }
        // These tests match the melee unit's, except that the air type 空中 replaces 脑子 among the
        // accepted collision types.
        if (!(data.碰撞属性 == "地面" || data.碰撞属性 == "浮空" || data.碰撞属性 == "空中")) { 判定 = false; }
        if (!(Vector2.Distance(data.transform.position, transform.position) < 视野 + Data.碰撞体积)) { 判定 = false; }
        if (Data.目标 && 判断距离 == true) {
            if (!(Vector2.Distance(data.transform.position, transform.position) < Vector2.Distance(Data.目标.transform.position, transform.position))) { 判定 = false; }
        }
        return 判定;
    }
}
