/*
 * Moves one bullet with its Zd子弹属性 data and, on the first trigger contact with an enemy at a close
 * enough height, damages, freezes and knocks it back. Each hit costs 1 生命值 and scales the bullet's
 * attack by 0.6. Running out of 生命值 or lifetime, or flying outside the allowed height range, stops
 * the bullet, sets its animation to full speed, plays the hit sounds once, and destroys it when
 * the animation completes.
 */
using UnityEngine;
using DragonBones;
public class 行为_槲寄生子弹Hjszd : MonoBehaviour
{
    public GameObject 击退;
    public GameObject[] 打击音效 = new GameObject[] { };
    public GameObject[] 冻结音效 = new GameObject[] { };
    public Zd子弹属性 Data;
    public UnityArmatureComponent Arm;
    private bool 击中;
    void Start()
    {
        this.Arm.animation.Play("wd");
        // Destroying this object when the animation completes also runs OnDestroy, which destroys
        // the parent.
        this.Arm.AddDBEventListener("complete", this.动画结束);
    }
    private void OnDestroy()
    {
        Destroy(this.transform.parent.gameObject);
    }
    void Update()
    {
        // Lifetime only counts down while the animation is paused at timeScale 0.
        if (this.Arm.animation.timeScale == 0)
        {
            this.Data.生命周期 -= Time.deltaTime;
        }
        if (this.Data.生命周期 <= 0)
        {
            this.Data.生命值 = 0;
        }
        if (this.Data.生命值 > 0)
        {
            this.Data.高度 += this.Data.高度速度 * Time.deltaTime;
            // The bullet dies if its height goes below 0 or above 1.2 times 最大高度.
            if (this.Data.高度 < 0 || this.Data.高度 > this.Data.最大高度 * 1.2f)
            {
                this.Data.生命值 = 0;
            }
            this.Data.transform.Translate(this.Data.方向 * this.Data.速度 * Time.deltaTime);
        }
        else
        {
            // Unpausing lets the animation finish; its complete event then destroys the bullet.
            this.Arm.animation.timeScale = 1;
        }
        if (this.Data.生命值 <= 0)
        {
            // The 击中 flag keeps the sounds to a single playback.
            if (this.击中 == false)
            {
                this.击中 = true;
                if (this.打击音效.Length != 0)
                {
                    int 索引 = Random.Range(0, this.打击音效.Length);
                    GameObject cz = Instantiate(this.打击音效[索引], this.transform.position, Quaternion.identity);
                    Destroy(cz, 2);
                }
                if (this.冻结音效.Length != 0)
                {
                    int 索引 = Random.Range(0, this.冻结音效.Length);
                    GameObject cz = Instantiate(this.冻结音效[索引], this.transform.position, Quaternion.identity);
                    Destroy(cz, 2);
                }
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (this.Data.生命值 > 0)
        {
            Zsx主属性 敌人 = collision.transform.parent.GetComponent<Zsx主属性>();
            bool 返回 = true;
            if (敌人.生命值 <= 0 && 返回 == true)
            {
                返回 = false;
            }
            if (敌人.阵营 == this.Data.阵营 && 返回 == true)
            {
                返回 = false;
            }
            // Targets 2 or more height units apart are passed over without a hit.
            if (Mathf.Abs(this.Data.高度 - 敌人.高度) >= 2 && 返回 == true)
            {
                返回 = false;
            }
            if ((敌人.碰撞属性 != "地面" && 敌人.碰撞属性 != "浮空" && 敌人.碰撞属性 != "空中") && 返回 == true)
            {
                返回 = false;
            }
            if (返回 == true)
            {
                敌人.伤害(this.Data.攻击力, this.Data.攻击属性, this.gameObject);
                敌人.Buff_冻结 = 1;
                敌人.Buff_冰冻减速 = 3;
                GameObject 击退体 = Instantiate(this.击退, this.transform.position, Quaternion.identity);
                JT击退属性 KT = 击退体.GetComponent<JT击退属性>();
                KT.击退目标 = 敌人.gameObject;
                KT.击退值 = this.Data.击退值;
                KT.击退衰减 = this.Data.击退衰减;
                KT.击退方向 = (敌人.transform.position - this.Data.transform.position).normalized;
                this.Data.生命值 -= 1;
                // Each hit weakens later hits: 12 becomes 7.2, then 4.32, while 生命值 lasts.
                this.Data.攻击力 *= 0.6f;
            }
        }
    }
    void 动画结束(string type, EventObject eventObject)
    {
        Destroy(this.gameObject);
    }
}
