/*
 * Deals contact damage while the owning unit is in RUN. The hit collider's parent must carry a
 * Zsx主属性 that is alive, of another 阵营, on the ground (地面) and within 2 of the same 高度. It then
 * takes Data2's 撞击伤害 and gets a knockback object. Data and Data2 must belong to the charging unit,
 * since its state and values are read from them.
 */
using UnityEngine;
using DragonBones;

public class 行为_橄榄球僵尸撞击Glqjszj : MonoBehaviour
{
    public 行为_橄榄球僵尸Glqjs Data2;
    public Zsx主属性 Data;
    public GameObject[] 打击音效 = new GameObject[0];
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (Data.生命值 > 0 && Data.状态机 == "RUN")
        {
            Zsx主属性 Data对象 = collision.transform.parent.GetComponent<Zsx主属性>();

            bool 开关 = true;

            if (!(Data对象.生命值 > 0))
            {
                开关 = false;
            }

            if (Data对象.阵营 == Data.阵营 || 开关 == false)
            {
                开关 = false;
            }

            if (!(Mathf.Abs(Data.高度 - Data对象.高度) < 2) || 开关 == false)
            {
                开关 = false;
            }

            if (!(Data对象.碰撞属性 == "地面") || 开关 == false)
            {
                开关 = false;
            }

            if (开关 == true)
            {
                Data对象.伤害(Data2.撞击伤害 * Data.攻击力比率, Data2.攻击属性, gameObject, false);
                JT击退属性 击退对象 = Instantiate(Data2.击退, transform.position, Quaternion.identity).GetComponent<JT击退属性>();
                击退对象.击退目标 = Data对象.gameObject;
                击退对象.击退值 = Data2.击退值;
                击退对象.击退衰减 = Data2.击退衰减;
                击退对象.击退方向 = (Data对象.transform.position - Data.transform.position).normalized;

                if (打击音效.Length != 0)
                {
                    int 音效 = UnityEngine.Random.Range(0, 打击音效.Length);
                    Destroy(Instantiate(打击音效[音效], transform.position, Quaternion.identity), 2f);
                }

                // Hitting a unit with 体型 above 2 ends the charge in ATTACK_RUN, while smaller ones
                // are passed through. Each hit adds 0.05 to 冲锋停止, lengthening the charge slightly.
                if (Data对象.体型 > 2)
                {
                    Data.状态机 = "ATTACK_RUN";
                }
                Data2.冲锋停止 = Data2.冲锋停止 + 0.05f;
            }
        }
    }
}
