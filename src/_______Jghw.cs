/*
 * Melee unit that walks toward the nearest valid enemy and, on its clip's "ATTACK" frame event,
 * damages that enemy and spawns a knockback object pushing it away. 索敌 runs every 0.5 s and keeps
 * the closest enemy that passes 敌人判断 in Data.目标. Update moves Data.状态机 between WALK, STAND and
 * ATTACK, while 移动 accelerates during WALK and brakes twice as fast otherwise. The "ATTACK_END"
 * frame event returns the unit to STAND, and "DEATH" destroys it.
 */
using UnityEngine;
using DragonBones;

public class 行为_坚果护卫Jghw : MonoBehaviour
{
	public Zsx主属性 Data;

	public UnityArmatureComponent Arm;

	public GameObject 击退;

	public float 移动速度;

	public GameObject[] 打击音效 = new GameObject[0];

	public float 视野 = 20f;

	public float 攻击力 = 5f;

	public float 击退值 = 4f;

	public float 击退衰减 = 15f;

	public float 攻击间隔 = 1f;

	public float 攻击间隔上限 = 1f;

	public float 攻击距离 = 2f;

	public string 攻击属性 = "物理";

	public string 当前动画 = "";

	public float 移动速度上限 = 2f;

	public float 加速度 = 1f;

	private void Awake()
	{
		Game游戏属性.总单位.Add(gameObject);
		Arm.AddDBEventListener("frameEvent", 事件);
		// The first search is delayed by the unit count × 0.01 s, so units spawned together search
		// on different frames; the 30th registered unit first searches after 0.3 s.
		InvokeRepeating("索敌", Game游戏属性.总单位.Count * 0.01f, 0.5f);
	}

	private void OnDestroy()
	{
		Game游戏属性.总单位.Remove(gameObject);
	}

	private void Start()
	{
		// This runs in Start, after a spawner has had the chance to set Data.尺寸 following
		// Instantiate, and it scales the range once.
		攻击距离 *= Data.尺寸;
	}

	private void Update()
	{
		Data.当前移动速度 = 移动速度;
		死亡判断();
		动画切换();
		动画速度();
		if (!Data.死亡)
		{
			层次();
			攻击冷却();
			待机时移动();
			攻击判定();
			移动();
		}
	}

	private void 层次()
	{
		Arm.sortingOrder = (int)(transform.position.y * -1000f + transform.position.x * -100f);
	}

	private void 待机时移动()
	{
		// Outside an attack the state falls back to WALK every frame and becomes STAND only within
		// reach, so the unit resumes walking after losing its target.
		if (Data.状态机 != "ATTACK" && Data.允许移动)
		{
            Data.状态机 = "WALK";
			if (Data.目标)
			{
				Zsx主属性 目标 = Data.目标.GetComponent<Zsx主属性>();
				// Reach adds the target's 碰撞体积: a range of 2 and 碰撞体积 0.5 stop the unit closer
				// than 2.5.
				if (Vector2.Distance(目标.transform.position, transform.position) < 攻击距离 + 目标.碰撞体积)
				{
					Data.状态机 = "STAND";
				}
			}
		}
	}

	private void 死亡判断()
	{
		if (Data.生命值 <= 0f)
		{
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
				if (Random.Range(1, 2) == 1)
				{
					Arm.animation.Play("stand");
				}
				break;
			case "WALK":
				if (Random.Range(1, 2) == 1)
				{
					Arm.animation.Play("walk");
				}
				break;
			case "ATTACK":
				// Integer range (1, 3) yields 1 or 2, choosing between the two clips equally.
				switch (Random.Range(1, 3))
				{
				case 1:
					Arm.animation.Play("attack");
					break;
				case 2:
					Arm.animation.Play("attack2");
					break;
				}
				break;
			case "DEATH":
				switch (Random.Range(1, 3))
				{
				case 1:
					Arm.animation.Play("death");
					break;
				case 2:
					Arm.animation.Play("death2");
					break;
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
		if (当前动画 == "WALK")
		{
			// The walk clip's rate follows current speed over its limit, so at 1 of 2 it plays at
			// half rate before the global and jitter factors.
			Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * 
				(移动速度 / 移动速度上限) * Random.Range(0.9f, 1.1f);
		}
	}

	private void 移动()
	{
		if (当前动画 == "WALK")
		{
			// With 加速度 1, reaching a speed of 2 takes 2 s of walking, and losing it takes 1 s
			// otherwise.
			移动速度 += 加速度 * Time.deltaTime;
			if (移动速度 > 移动速度上限)
			{
                    移动速度 = 移动速度上限;
			}
		}
		else
		{
			移动速度 -= 加速度 * Time.deltaTime * 2f;
			if (移动速度 < 0f)
			{
				移动速度 = 0f;
			}
		}
		if (Data.目标)
		{
			if (Data.目标.transform.position.x > transform.position.x)
			{
				Data.方向 = 1;
			}
			else
			{
				Data.方向 = -1;
			}
			// For 方向 ±1, Data.方向 × Mathf.Sign(Data.方向) is 1, so the step always follows the unit
			// vector toward the target.
			transform.Translate((Data.目标.transform.position - transform.position).normalized * 移动速度 * Data.全局速度 * 
				Data.移动速度 * Data.方向 * Time.deltaTime * Mathf.Sign(Data.方向));
		}
		else
		{
			if (Data.阵营 == 1)
			{
                Data.方向 = 1;
			}
			else
			{
                Data.方向 = -1;
			}
			// Without a target, the unit walks along x: right for 阵营 1 and left otherwise.
			transform.Translate(new Vector2(移动速度 * Data.全局速度 * Data.移动速度 * Data.方向, 0f) * Time.deltaTime);
		}
	}

	private void 索敌()
	{
		// The target is kept during an attack so the pending hit frame still has it; otherwise it
		// is cleared and chosen again.
		if (Data.状态机 != "ATTACK")
		{
			Data.目标 = null;
		}
		for (int i = 0; i < Game游戏属性.总单位.Count; i++)
		{
			Zsx主属性 敌人 = Game游戏属性.总单位[i].GetComponent<Zsx主属性>();
			// With 判断距离 true, a candidate must be closer than the current Data.目标, so the loop
			// ends on the nearest valid unit.
			if (敌人判断(敌人, true))
			{
				Data.目标 = Game游戏属性.总单位[i];
			}
		}
	}

	private void 攻击冷却()
	{
		if (攻击间隔 < 攻击间隔上限)
		{
			攻击间隔 += Time.deltaTime * Data.全局速度 * Data.攻击速度;
		}
	}

	private void 攻击判定()
	{
		if (Data.目标)
		{
			Zsx主属性 敌人 = Data.目标.GetComponent<Zsx主属性>();
			if (攻击间隔 >= 攻击间隔上限 && Vector2.Distance(敌人.transform.position, transform.position) < 攻击距离 + 敌人.碰撞体积)
			{
                Data.状态机 = "ATTACK";
				攻击间隔 = 0f;
			}
		}
	}

	private void 事件(string type, EventObject eventObject)
	{
		switch (eventObject.name)
		{
		case "ATTACK":
		{
			if (!Data.目标 || (Data.生命值 <= 0f))
			{
				break;
			}
			Zsx主属性 敌人 = Data.目标.GetComponent<Zsx主属性>();
			// The hit re-checks the target without the nearest test, allowing 2.5 × 攻击距离 plus this
			// unit's 碰撞体积, which is looser than 攻击判定.
			if (!敌人判断(敌人, false) || !(Vector2.Distance(敌人.transform.position, transform.position) < 
				攻击距离 * 2.5f + Data.碰撞体积))
			{
				break;
			}
			敌人.伤害(攻击力 * Data.攻击力比率, 攻击属性, gameObject, false);
			JT击退属性 击退对象 = Instantiate(击退, transform.position, Quaternion.identity).GetComponent<JT击退属性>();
			击退对象.击退目标 = 敌人.gameObject;
			击退对象.击退值 = 击退值;
			击退对象.击退衰减 = 击退衰减;
			击退对象.击退方向 = (敌人.transform.position - transform.position).normalized;
			if (打击音效.Length == 0)
			{
				break;
			}
			int 索引 = Random.Range(0, 打击音效.Length);
			Destroy(Instantiate(打击音效[索引], transform.position, Quaternion.identity), 2f);
			break;
		}
		case "ATTACK_END":
            Data.状态机 = "STAND";
			break;
		case "DEATH":
			Destroy(gameObject);
			break;
		}
	}

	private bool 敌人判断(Zsx主属性 data, bool 判断距离)
	{
		bool 返回 = true;
		// Each check also fails once 返回 is false; a valid target is alive, in another 阵营, has 碰撞属性
		// "地面" or "浮空", and lies within 视野 plus this unit's 碰撞体积.
		if (data.生命值 <= 0f || !返回)
		{
			返回 = false;
		}
		if (data.阵营 == Data.阵营 || !返回)
		{
			返回 = false;
		}
		if ((data.碰撞属性 != "地面" && data.碰撞属性 != "浮空") || !返回)
		{
			返回 = false;
		}
		if (Vector2.Distance(data.transform.position, transform.position) >= 视野 + Data.碰撞体积 || !返回)
		{
			返回 = false;
		}
		if (Data.目标 && 判断距离 && Vector2.Distance(data.transform.position, transform.position) >= Vector2.Distance(Data.目标.transform.position, transform.position) || !返回)
		{
			返回 = false;
		}
		return 返回;
	}
}
