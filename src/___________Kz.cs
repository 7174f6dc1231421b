/*
 * Same trigger-based ram as the other 撞击 component, with speed-scaled damage, half recoil and
 * knockback, but it takes no extra 生命值 per hit.
 */
using UnityEngine;

public class 行为_加拉塔仙人掌撞击Kz : MonoBehaviour
{
	public GameObject[] 打击音效 = new GameObject[0];

	public Zsx主属性 Data;

	public 行为_加拉塔仙人掌Kz Data2;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (Data.生命值 <= 0f)
		{
			return;
		}
		// The collider's parent must carry Zsx主属性.
		Zsx主属性 敌人 = collision.transform.parent.GetComponent<Zsx主属性>();
		bool 开关 = true;
		if (敌人.生命值 <= 0f || !开关)
		{
			开关 = false;
		}
		if (敌人.阵营 == Data.阵营 || !开关)
		{
			开关 = false;
		}
		if (Mathf.Abs(Data.高度 - 敌人.高度) >= 2f || !开关)
		{
			开关 = false;
		}
		if (敌人.碰撞属性 != "地面" || !开关)
		{
			开关 = false;
		}
		if (开关)
		{
			敌人.伤害(Data2.攻击力 * Data.攻击力比率 * 
				(Data2.移动速度 / Data2.移动速度上限) * Data.移动速度 * 
				Data.全局速度, Data2.攻击属性, gameObject, false);
			Data.伤害(Data2.攻击力 * Data.攻击力比率 * (Data2.移动速度 / Data2.移动速度上限) * Data.移动速度 * 
				Data.全局速度 * 0.5f, Data2.攻击属性, gameObject, false);
			JT击退属性 击退对象 = Instantiate(Data2.击退, transform.position, Quaternion.identity).GetComponent<JT击退属性>();
			击退对象.击退目标 = 敌人.gameObject;
			// Knockback scales with speed, so 击退值 7 at half speed pushes with 3.5.
			击退对象.击退值 = Data2.击退值 * (Data2.移动速度 / Data2.移动速度上限);
			击退对象.击退衰减 = Data2.击退衰减;
			击退对象.击退方向 = (敌人.transform.position - Data.transform.position).normalized;
			if (打击音效.Length != 0)
			{
				int 索引 = Random.Range(0, 打击音效.Length);
				Destroy(Instantiate(打击音效[索引], transform.position, Quaternion.identity), 2f);
			}
		}
	}
}
