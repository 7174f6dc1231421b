using UnityEngine;

/// <summary>
/// A projectile's data, on its root. The shooter fills it in after Instantiate; the behaviour on the
/// root's first child moves the root by it.
/// </summary>
public class Zd子弹属性 : MonoBehaviour
{
    public int 阵营;
    public float 攻击力;
    public string 攻击属性 = "物理";
    public float 击退值;
    public float 击退衰减;
    public Vector2 方向;
    public float 生命值;
    public float 生命周期;
    public float 速度;
    public float 高度;
    public float 最大高度;
    public float 高度速度;
    public GameObject 身体;
}
