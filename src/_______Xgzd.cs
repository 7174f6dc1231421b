/*
 * Handles flight and impact for a watermelon bullet that sits on a child under its root, with Data
 * (a Zd子弹属性) holding speed, height and damage. While Data.生命值 is positive, each frame spins it,
 * updates its height along an optional arc and moves Data's transform. Leaving the height band, or
 * a direct hit, sets 生命值 to 0. Update then applies one splash with tiered damage and knockback,
 * and sets the clip running so its COMPLETE event destroys this object, and through OnDestroy the
 * parent too.
 */
using DragonBones;
using UnityEngine;

public class 行为_西瓜子弹Xgzd : MonoBehaviour {
    [Header("打击音效")]
    public GameObject[] 打击音效 = new GameObject[0];
    [Header("抛物线")]
    public bool 抛物线 = true;
    public GameObject 击退;
    public float 高度加速度 = 40;
    public float 溅射范围 = 3;
    public Zd子弹属性 Data;
    public UnityArmatureComponent Arm;
    bool 击中;
    // Use this for initialization
    void Start() {
        Arm.animation.Play("xg");
        Arm.AddDBEventListener(EventObject.COMPLETE, 动画结束);
    }
    private void OnDestroy() {
        Destroy(transform.parent.gameObject);
    }
    // Update is called once per frame
    void Update() {
        // Lifetime counts down only while the clip is frozen at time scale 0, that is before
        // impact.
        if (Arm.animation.timeScale == 0) {
            Data.生命周期 -= Time.deltaTime;
        }
        if (Data.生命值 > 0) {
            transform.Rotate(Vector3.back * Time.deltaTime * 400, Space.World);//旋转
            if (抛物线 == true) {//计算抛物线高度
                Data.高度速度 -= 高度加速度 * Time.deltaTime;
            }
            Data.高度 += Data.高度速度 * Time.deltaTime;
            // Example: with vertical speed 19 and acceleration 40, the bullet rises about 4.5
            // above launch before falling, and it ends once its height drops below 0.
            if (Data.高度 < 0 || Data.高度 > Data.最大高度 * 1.2f) {
                Data.生命值 = 0;
            }
            Data.transform.Translate(Data.方向 * Data.速度 * Time.deltaTime, Space.World);
        } else {
            Arm.animation.timeScale = 1;
        }
        if (击中 == false && Data.生命值 <= 0) {
            击中 = true;
            if (打击音效.Length > 0) {
                int 随机 = Random.Range(0, 打击音效.Length);
                Destroy(Instantiate(打击音效[随机], transform.position, Quaternion.identity), 2);
            }
            for (int i = 0; i < Game游戏属性.总单位.Count; i++) {
                Zsx主属性 敌人 = Game游戏属性.总单位[i].GetComponent<Zsx主属性>();
                // Damage tiers by distance from the root beyond the target's size; with range 3,
                // up to 0.9 takes full damage, up to 2.25 half and up to 3 a fifth, and each unit
                // hit is also knocked back.
                if (敌人判断(敌人) == true && Vector2.Distance(敌人.transform.position, transform.parent.position) < 溅射范围 + 敌人.碰撞体积) {
                    JT击退属性 击退脚本2 = Instantiate(击退, transform.position, Quaternion.identity).GetComponent<JT击退属性>();
                    击退脚本2.击退目标 = 敌人.gameObject;
                    击退脚本2.击退值 = Data.击退值;
                    击退脚本2.击退衰减 = Data.击退衰减;
                    击退脚本2.击退方向 = (敌人.transform.position - Data.transform.position).normalized;
                    if (敌人判断(敌人) == true && Vector2.Distance(敌人.transform.position, transform.parent.position) < 溅射范围 * 0.75f + 敌人.碰撞体积) {//中伤
                        if (敌人判断(敌人) == true && Vector2.Distance(敌人.transform.position, transform.parent.position) < 溅射范围 * 0.3f + 敌人.碰撞体积) {//重伤
                            敌人.伤害(Data.攻击力, Data.攻击属性, gameObject);
                        } else {
                            敌人.伤害(Data.攻击力 * 0.5f, Data.攻击属性, gameObject);
                        }
                    } else {
                        敌人.伤害(Data.攻击力 * 0.2f, Data.攻击属性, gameObject);
                    }
                }
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision) {
        if (Data.生命值 > 0) {
            Zsx主属性 敌人 = collision.transform.parent.GetComponent<Zsx主属性>();
            // A direct hit needs heights within 0.5 and centres within 0.5 plus the target's size;
            // it only zeroes health and leaves the splash to Update.
            if (敌人判断(敌人) == true && Mathf.Abs(Data.高度 - 敌人.高度) < 0.5f && Vector2.Distance(敌人.transform.position, transform.parent.position) < 0.5f + 敌人.碰撞体积) {
                Data.生命值 = 0;
            }
        }
    }
    bool 敌人判断(Zsx主属性 data) {
        bool 判定 = true;
        if (!(data.生命值 > 0)) { 判定 = false; }
        if (data.阵营 == Data.阵营) { 判定 = false; }
        if (!(data.碰撞属性 == "地面" || data.碰撞属性 == "浮空" || data.碰撞属性 == "空中" || data.碰撞属性 == "脑子")) { 判定 = false; }
        if (!(Mathf.Abs(Data.高度 - data.高度) < 2.2f)) { 判定 = false; }
        if (!(Vector2.Distance(data.transform.position, transform.parent.position) < 4 + data.碰撞体积)) { 判定 = false; }
        return 判定;
    }
    void 动画结束(string type, EventObject eventObject) {
        Destroy(gameObject);
    }
}
