/*
 * Projectile body that plays its "zd" clip and moves Data's transform along its own up at Data.速度
 * while Data.生命值 is positive. Each valid hit deals Data.攻击力, spawns knockback and costs one 生命值.
 * Once that or 生命周期 runs out, the clip runs at rate 1 until it completes, which destroys this
 * object, and OnDestroy then destroys the parent.
 */
using UnityEngine;
using DragonBones;

public class 行为_加拉塔仙人掌子弹Jltxrzzd : MonoBehaviour
{
	public GameObject 击退;

	public GameObject[] 打击音效 = new GameObject[0];

	public Zd子弹属性 Data;

	public UnityArmatureComponent Arm;

	private void Start()
	{
		Arm.animation.Play("zd");
		Arm.AddDBEventListener("complete", 动画结束);
	}

	private void OnDestroy()
	{
		Destroy(transform.parent.gameObject);
	}

	private void Update()
	{
		// 生命周期 only ticks down while the clip's timeScale is 0.
		if (Arm.animation.timeScale == 0f)
		{
			Data.生命周期 -= Time.deltaTime;
		}
		if (Data.生命周期 <= 0f)
		{
			Data.生命值 = 0f;
		}
		if (Data.生命值 > 0f)
		{
			Data.transform.Translate(transform.up * Data.速度 * Time.deltaTime);
			return;
		}
		// This is reached only after 生命值 is spent; restarting the clip lets it reach "complete".
		Arm.animation.timeScale = 1f;
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (Data.生命值 <= 0f)
		{
			return;
		}
		// The collider must sit on a child of the object that carries Zsx主属性.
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
		// Heights must be within 2 units, and unlike the ram checks, "空中" targets are accepted.
		if ((敌人.碰撞属性 != "地面" && 敌人.碰撞属性 != "浮空" && 敌人.碰撞属性 != "空中") || !开关)
		{
			开关 = false;
		}
		if (开关)
		{
			敌人.伤害(Data.攻击力, Data.攻击属性, gameObject, false);
			JT击退属性 击退对象 = Instantiate(击退, transform.position, Quaternion.identity).GetComponent<JT击退属性>();
			击退对象.击退目标 = 敌人.gameObject;
			击退对象.击退值 = Data.击退值;
			击退对象.击退衰减 = Data.击退衰减;
			击退对象.击退方向 = (敌人.transform.position - Data.transform.position).normalized;
			if (打击音效.Length != 0)
			{
				int 索引 = Random.Range(0, 打击音效.Length);
				Destroy(Instantiate(打击音效[索引], transform.position, Quaternion.identity), 2f);
			}
			Data.生命值--;
		}
	}

	private void 动画结束(string type, EventObject eventObject)
	{
		Destroy(gameObject);
	}
}
