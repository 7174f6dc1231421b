using UnityEngine;

/// <summary>
/// A unit's stats, on the unit's root. The unit's behaviour reads and writes them; this component
/// only counts the freeze and slow buffs down, in seconds, and sets 全局速度 from them.
/// </summary>
public class Zsx主属性 : MonoBehaviour
{
    public int 阵营 = 1;
    public float 生命值 = 100;
    public float 生命值上限 = 100;
    public bool 死亡;
    public string 状态机 = "STAND";
    public float 方向 = 1;
    public float 尺寸 = 1;
    public float 体型 = 1;
    public float 高度;
    public float 碰撞体积 = 0.5f;
    public string 碰撞属性 = "地面";
    public float 攻击力比率 = 1;
    public float 全局速度 = 1;
    public float 攻击速度 = 1;
    public float 移动速度 = 1;
    public float 当前移动速度;
    public bool 允许移动 = true;
    public GameObject 目标;
    public float Buff_冻结;
    public float Buff_冰冻减速;

    void Update()
    {
        if (this.Buff_冻结 > 0)
        {
            this.Buff_冻结 -= Time.deltaTime;
        }
        if (this.Buff_冰冻减速 > 0)
        {
            this.Buff_冰冻减速 -= Time.deltaTime;
        }
        // Frozen stops the unit; slowed halves its speed.
        if (this.Buff_冻结 > 0)
        {
            this.全局速度 = 0;
        }
        else if (this.Buff_冰冻减速 > 0)
        {
            this.全局速度 = 0.5f;
        }
        else
        {
            this.全局速度 = 1;
        }
    }

    /// <summary>
    /// Takes the amount off 生命值. Every caller passes false for 标记, and it changes nothing here.
    /// </summary>
    public void 伤害(float 伤害值, string 攻击属性, GameObject 来源, bool 标记 = false)
    {
        this.生命值 -= 伤害值;
    }
}
