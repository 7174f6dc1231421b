using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Battle-wide state. Every unit adds its root to 总单位 in Awake and removes it in OnDestroy; the
/// units search it for targets and splashes.
/// </summary>
public static class Game游戏属性
{
    public static List<GameObject> 总单位 = new List<GameObject>();
}
