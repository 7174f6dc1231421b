/*
 * Destroys its GameObject as soon as the armature reports that an animation has completed.
 */
using UnityEngine;
using DragonBones;

public class 行为_动画消失 : MonoBehaviour
{
	public UnityArmatureComponent Arm;

	private void Start()
	{
		Arm.AddDBEventListener("complete", 动画结束);
	}

	private void Update()
	{
	}

	private void 动画结束(string type, EventObject eventObject)
	{
		Destroy(gameObject);
	}
}
