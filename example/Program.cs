using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The host's part that Unity plays in the game: it places the units, moves the mouse, steps the
/// frames and prints every unit once per second of game time.
/// </summary>
public static class Program
{
    const string Number = @"(-?\d+(?:\.\d+)?)";

    public static int Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        if (args.Length < 2 || !float.TryParse(args[0], out float seconds) || seconds <= 0)
        {
            return Usage();
        }
        for (int i = 1; i < args.Length; i++)
        {
            Match unit = Regex.Match(args[i], $@"^(.+)@(\d+):{Number},{Number}$");
            Match mouse = Regex.Match(args[i], $@"^mouse:{Number},{Number}$");
            if (mouse.Success)
            {
                Input.mousePosition = new Vector3(float.Parse(mouse.Groups[1].Value), float.Parse(mouse.Groups[2].Value), 0f);
            }
            else if (unit.Success && Prefabs.Units.ContainsKey(unit.Groups[1].Value))
            {
                Prefabs.Place(unit.Groups[1].Value, int.Parse(unit.Groups[2].Value), float.Parse(unit.Groups[3].Value), float.Parse(unit.Groups[4].Value));
            }
            else
            {
                return Usage();
            }
        }
        int frames = (int)Math.Round(seconds * 60);
        for (int frame = 1; frame <= frames; frame++)
        {
            Engine.Step(1f / 60f);
            if (frame % 60 == 0)
            {
                Print();
            }
        }
        return 0;
    }

    static void Print()
    {
        foreach (GameObject unit in Game游戏属性.总单位)
        {
            Zsx主属性 data = unit.GetComponent<Zsx主属性>();
            Console.WriteLine($"{Time.time,5:0.0}s {unit.name} side {data.阵营} at ({unit.transform.position.x:0.00}, {unit.transform.position.y:0.00}) {data.状态机} hp {data.生命值:0.0} speed {data.全局速度:0.0}");
        }
    }

    static int Usage()
    {
        Console.Error.WriteLine("usage: dotnet run --project example -- <seconds> <unit>@<side>:<x>,<y> ... [mouse:<x>,<y>]");
        Console.Error.WriteLine("units: " + string.Join(", ", Prefabs.Units.Keys));
        return 2;
    }
}
