/*
 * A unit steered by the mouse: while alive it is forced into WALK each frame, accelerates up to
 * 移动速度上限, and eases its heading toward the cursor's world position. Its clip's "ATTACK" frame
 * event fires a ring of nine 子弹 projectiles configured from the 子弹 fields and Data, and "DEATH"
 * destroys the object. The 行为_加拉塔仙人掌撞击 components read this component's 移动速度, 移动速度上限, 攻击力, 击退值,
 * 击退衰减 and 击退 to scale their contact damage and knockback.
 */
using DragonBones;
using UnityEngine;

public class 行为_加拉塔仙人掌Kz : MonoBehaviour
{
	public Zsx主属性 Data;

	public UnityArmatureComponent Arm;

	public GameObject 击退;

	public GameObject 子弹;

	public Vector2 移动方向;

	public float 移动速度;

	public GameObject[] 打击音效 = new GameObject[0];

	public float 视野 = 20f;

	public float 攻击力 = 10f;

	public float 击退值 = 7f;

	public float 击退衰减 = 15f;

	public string 攻击属性 = "物理";

	public float 子弹生命值 = 3f;

	public float 子弹攻击力 = 8f;

	public float 子弹击退值 = 4f;

	public float 子弹生命周期 = 0.5f;

	public string 当前动画 = "";

	public float 移动速度上限 = 8f;

	public float 加速度 = 1f;

	private void Awake()
	{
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
		// The 撞击 components also read 移动速度 directly to scale their hits.
		Data.当前移动速度 = 移动速度;
		死亡判断();
		动画切换();
		动画速度();
		if (!Data.死亡)
		{
			层次();
			待机时移动();
			移动();
		}
	}

	private void 层次()
	{
		Arm.sortingOrder = (int)(transform.position.y * -1000f + transform.position.x * -100f);
	}

	private void 待机时移动()
	{
		// The state is set to WALK every frame while alive, so the unit keeps accelerating toward
		// its limit.
		Data.状态机 = "WALK";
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
		if (当前动画 == "STAND" || 当前动画 == "DEATH")
		{
			Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * 
				Random.Range(0.9f, 1.1f);
		}
		if (当前动画 == "WALK")
		{
			// At 4 of 8 the speed ratio is 0.5, and doubling it gives a 1× rate before the global
			// and jitter factors.
			Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * (移动速度 / 移动速度上限) * 
				Random.Range(0.9f, 1.1f) * 2f;
		}
	}

	private void 移动()
	{
		// Speed is reset first, and the walk branch then adds one frame of acceleration, so while
		// Buff_冻结 is positive the speed stays at 加速度 × deltaTime.
		if (Data.Buff_冻结 > 0f)
		{
			移动速度 = 0f;
		}
		if (当前动画 == "WALK")
		{
			移动速度 += 加速度 * Time.deltaTime;
			if (移动速度 > 移动速度上限)
			{
				移动速度 = 移动速度上限;
			}
		}
		else
		{
			// Braking is eight times the acceleration: with 加速度 1, a speed of 8 takes 8 s to reach
			// and 1 s to lose.
			移动速度 -= 加速度 * Time.deltaTime * 8f;
			if (移动速度 < 0f)
			{
				移动速度 = 0f;
			}
		}
		if (!Data.死亡)
		{
			// The cursor is projected 10 units in front of the camera, and lerping by 2 ×
			// deltaTime turns the heading gradually instead of snapping it.
			移动方向 = Vector2.Lerp(移动方向, Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f)) - transform.position, Time.deltaTime * 2f);
			if (移动方向.x > 0f)
			{
				Data.方向 = 1;
			}
			else
			{
				Data.方向 = -1;
			}
		}
		// 移动方向 is normalized, so only its direction matters, and Data.方向 × Mathf.Sign(Data.方向) is
		// 1 for ±1.
		transform.Translate(移动方向.normalized * 移动速度 * Data.全局速度 * Data.移动速度 * Data.方向 * Time.deltaTime *
			Mathf.Sign(Data.方向));
	}

	private void 事件(string type, EventObject eventObject)
	{
		switch (eventObject.name)
		{
		case "ATTACK":
		{
			if (打击音效.Length != 0)
			{
				int 索引 = Random.Range(0, 打击音效.Length);
				Destroy(Instantiate(打击音效[索引], transform.position, Quaternion.identity), 2f);
			}
			float 角度 = 0f;
			// The nine shots are 40° apart at 0 through −320, covering a full circle.
			for (int i = 0; i < 9; i++)
			{
				Zd子弹属性 子弹脚本 = Instantiate(子弹, new Vector2(transform.position.x, transform.position.y), Quaternion.identity).GetComponent<Zd子弹属性>();
				子弹脚本.transform.GetChild(0).up = transform.up;
				子弹脚本.transform.GetChild(0).Rotate(Vector3.back * 角度);
				角度 -= 40f;
				子弹脚本.阵营 = Data.阵营;
				子弹脚本.攻击力 = 子弹攻击力 * Data.攻击力比率;
				子弹脚本.击退值 = 子弹击退值;
				子弹脚本.击退衰减 = 击退衰减;
				子弹脚本.生命值 = 子弹生命值;
				子弹脚本.生命周期 = 子弹生命周期;
				子弹脚本.速度 = 20f;
				// Shots start a quarter of 尺寸 above this unit's 高度, and 身体 is lifted by the same
				// amount.
				子弹脚本.高度 = 0.25f * Data.尺寸 + Data.高度;
				子弹脚本.transform.localScale = new Vector3(Data.尺寸, Data.尺寸, Data.尺寸);
				if (子弹脚本.身体)
				{
					子弹脚本.身体.transform.position = new Vector2(transform.position.x, transform.position.y + 子弹脚本.高度);
				}
			}
			break;
		}
		case "DEATH":
			Destroy(gameObject);
			break;
		}
	}

	private bool 敌人判断(Zsx主属性 data, bool 判断距离)
	{
		bool 返回 = true;
		if (data.生命值 <= 0f || !返回)
		{
			返回 = false;
		}
		if (data.阵营 == Data.阵营 || !返回)
		{
			返回 = false;
		}
		if (data.碰撞属性 != "地面" || !返回)
		{
			返回 = false;
		}
		if (Vector2.Distance(data.transform.position, transform.position) >= 视野 + Data.碰撞体积 || !返回)
		{
			返回 = false;
		}
		// Unlike the melee unit's check, this one accepts only "地面" and also rejects targets
		// within 2 plus this unit's 碰撞体积.
		if (Vector2.Distance(data.transform.position, transform.position) <= 2f + Data.碰撞体积 || !返回)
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
