using UnityEngine;

/// <summary>
/// A knockback, on its own object: it pushes 击退目标 along 击退方向 in world space, weaker every
/// frame by 击退衰减 per second, and removes itself once spent or when the target is gone.
/// </summary>
public class JT击退属性 : MonoBehaviour
{
    public GameObject 击退目标;
    public float 击退值;
    public float 击退衰减;
    public Vector2 击退方向;

    void Update()
    {
        if (this.击退目标)
        {
            this.击退目标.transform.Translate(this.击退方向 * this.击退值 * Time.deltaTime, Space.World);
            this.击退值 -= this.击退衰减 * Time.deltaTime;
        }
        if (!this.击退目标 || this.击退值 <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
