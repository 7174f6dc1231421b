/*
 * Drives a stationary spawner unit: it periodically enters its attack animation and, on each
 * "ATTACK" frame event, instantiates 召唤数量 copies of 子弹 beside itself, carrying over its 阵营, 尺寸 and
 * 攻击力比率. Each frame, Update first checks death and syncs the animation to Data.状态机, then, while
 * alive, updates sorting, facing and the attack cooldown. The DragonBones frame events close the
 * loop: "ATTACK_END" sets STAND and "DEATH" destroys the object. Each attack event spends one
 * 生命周期; when it runs out, health is zeroed and 死亡判断 spawns a final batch of 亡语数量 units once.
 */
using UnityEngine;
using DragonBones;

public class 行为_墓碑Mb : MonoBehaviour
{
	public Zsx主属性 Data;

	public UnityArmatureComponent Arm;

	public GameObject 子弹;

	public float 攻击间隔;

	public GameObject[] 打击音效 = new GameObject[0];

	public float 视野 = 20f;

	public float 攻击间隔上限 = 5f;

	public float 生命周期 = 10f;

	public float 召唤数量 = 1f;

	public float 亡语数量 = 3f;

	public string 当前动画 = "";

	private void Awake()
	{
		// Registering here and removing in OnDestroy keeps Game游戏属性.总单位 in step with live objects,
		// which other units scan when choosing targets.
		Game游戏属性.总单位.Add(gameObject);
		Arm.AddDBEventListener("frameEvent", 事件);
	}

	private void OnDestroy()
	{
		Game游戏属性.总单位.Remove(gameObject);
	}

	private void Start()
	{
	}

	private void Update()
	{
		死亡判断();
		动画切换();
		动画速度();
		if (!Data.死亡)
		{
			层次();
			移动();
			攻击冷却();
			攻击判定();
		}
	}

	private void 层次()
	{
		// Units lower on screen sort in front: y 1, x 3 gives -1300, which draws above y 2, x 3 at
		// -2300.
		Arm.sortingOrder = (int)(transform.position.y * -1000f + transform.position.x * -100f);
	}

	private void 移动()
	{
		if (Data.阵营 == 1)
		{
            Data.方向 = 1;
		}
		else
		{
            Data.方向 = -1;
		}
	}

	private void 死亡判断()
	{
		if (Data.生命值 <= 0f)
		{
            if (!Data.死亡)
			{
				// The !Data.死亡 guard limits this burst to the first frame that health is at or
				// below zero; with the float count 3, the loop runs for i = 0, 1 and 2.
				for (int i = 0; i < 亡语数量; i++)
				{
					// Each spawn lands about 1.25 units ahead along 方向, scaled by 0.8–1.2, with up
					// to 1.2 units of vertical scatter.
					Zsx主属性 召唤单位 = Instantiate(子弹, new Vector2(transform.position.x + 1.25f * Random.Range(0.8f, 1.2f) * Data.方向, transform.position.y + Random.Range(-1.2f, 1.2f)), Quaternion.identity).GetComponent<Zsx主属性>();
					召唤单位.阵营 = Data.阵营;
                    if (Data.尺寸 != 1f)
					{
						召唤单位.尺寸 = Data.尺寸;
					}
					召唤单位.攻击力比率 = Data.攻击力比率;
					if (打击音效.Length != 0)
					{
						int 索引 = Random.Range(0, 打击音效.Length);
						Destroy(Instantiate(打击音效[索引], transform.position, Quaternion.identity), 2f);
					}
				}
			}
            Data.死亡 = true;
			Data.状态机 = "DEATH";
		}
	}

	private void 动画切换()
	{
		if (当前动画 != Data.状态机)
		{
			当前动画 = Data.状态机;
			switch (当前动画)
			{
			case "STAND":
				// Integer Random.Range excludes its upper bound, so (1, 2) returns 1 and the clip
				// plays on every state change.
				if (Random.Range(1, 2) == 1)
				{
					Arm.animation.Play("stand");
				}
				break;
			case "ATTACK":
				if (Random.Range(1, 2) == 1)
				{
					Arm.animation.Play("attack");
				}
				break;
			case "DEATH":
				if (Random.Range(1, 2) == 1)
				{
					Arm.animation.Play("death");
				}
				break;
			}
		}
	}

	private void 动画速度()
	{
		if (当前动画 == "ATTACK")
		{
			Arm.animation.timeScale = Data.全局速度 * Data.攻击速度 * 
				Random.Range(0.9f, 1.1f);
		}
		if (当前动画 == "STAND" || 当前动画 == "DEATH")
		{
			Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * 
				Random.Range(0.9f, 1.1f);
		}
	}

	private void 攻击冷却()
	{
		if (攻击间隔 < 攻击间隔上限)
		{
			// With both speed factors at 1 and 上限 at 5, an attack starts roughly every 5 seconds.
			攻击间隔 += Time.deltaTime * Data.全局速度 * Data.攻击速度;
		}
	}

	private void 攻击判定()
	{
		if (攻击间隔 >= 攻击间隔上限)
		{
			Data.状态机 = "ATTACK";
			攻击间隔 = 0f;
		}
	}

	private void 事件(string type, EventObject eventObject)
	{
		switch (eventObject.name)
		{
		case "ATTACK":
			for (int i = 0; i < 召唤数量; i++)
			{
				Zsx主属性 召唤单位 = Instantiate(子弹, new Vector2(transform.position.x + 1.25f * Random.Range(0.8f, 1.2f) * Data.方向, transform.position.y + Random.Range(-1.2f, 1.2f)), Quaternion.identity).GetComponent<Zsx主属性>();
				召唤单位.阵营 = Data.阵营;
				if (Data.尺寸 != 1f)
				{
					召唤单位.尺寸 = Data.尺寸;
				}
				召唤单位.攻击力比率 = Data.攻击力比率;
				if (打击音效.Length != 0)
				{
					int 索引 = Random.Range(0, 打击音效.Length);
					Destroy(Instantiate(打击音效[索引], transform.position, Quaternion.identity), 2f);
				}
			}
			// 生命周期 counts attack events, not seconds: with the default 10, the tenth event zeroes
			// health.
			生命周期--;
			if (生命周期 <= 0f)
			{
				Data.生命值 = 0f;
			}
            break;
		case "ATTACK_END":
			Data.状态机 = "STAND";
			break;
		case "DEATH":
			Destroy(gameObject);
			break;
		}
	}
}
