using System;
using UnityEngine;
using Xunit;

// The scene, the clock and Game游戏属性.总单位 are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene at time 0 with a fixed random seed.</summary>
public abstract class Scene
{
    protected Scene()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        Input.mousePosition = new Vector3(0, 0, 0);
    }

    protected static GameObject Place(string unit, int side, float x, float y = 0)
    {
        return Prefabs.Place(unit, side, x, y);
    }

    /// <summary>A tombstone that never attacks: an enemy or ally that stands still.</summary>
    protected static Zsx主属性 Dummy(int side, float x, float y = 0)
    {
        GameObject tombstone = Place("墓碑", side, x, y);
        tombstone.GetComponent<行为_墓碑Mb>().攻击间隔上限 = 1000;
        return Data(tombstone);
    }

    protected static Zsx主属性 Data(GameObject unit)
    {
        return unit.GetComponent<Zsx主属性>();
    }

    /// <summary>Steps 1/60 s frames until the condition holds; false if it never does within the time.</summary>
    protected static bool RunUntil(Func<bool> condition, float seconds)
    {
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            if (condition())
            {
                return true;
            }
            Engine.Step(1f / 60f);
        }
        return condition();
    }

    protected static void Run(float seconds)
    {
        RunUntil(() => false, seconds);
    }
}
