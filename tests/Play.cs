using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example program does, with a fresh save, and plays it through its commands.
/// </summary>
public abstract class Play
{
    protected readonly List<string> Out = new List<string>();
    protected static GameManager M { get { return Game.Manager; } }

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.seed = 5;
        Player.Output = Out.Add;
        Commands.Start();
    }

    protected void Do(params string[] commands)
    {
        foreach (string c in commands) Commands.Execute(c);
    }

    protected bool Said(string text)
    {
        return Out.Any(l => l.Contains(text));
    }

    protected void NoErrors()
    {
        Assert.DoesNotContain(Out, l => l.StartsWith("error") || l.StartsWith("?"));
    }

    protected static void SeenGuides()
    {
        foreach (first f in Enum.GetValues(typeof(first))) PlayerPrefs.SetInt("first" + f, 1);
    }

    /// <summary>
    /// From the main menu to a level's battle, the guides already seen.
    /// </summary>
    protected void ToBattle(int lvl)
    {
        M.Level = Math.Max(M.Level, lvl);
        ToMap();
        Do("tap Lvl#" + lvl, "wait 1", "tap Battle", "wait 1");
    }

    /// <summary>
    /// From the main menu to the map, the guides already seen and the day's welcome closed.
    /// </summary>
    protected void ToMap()
    {
        SeenGuides();
        Do("tap ButtonPlay", "wait 1", "tap CrystalRefilled", "wait 1");
    }

    /// <summary>
    /// The player's move: select a unit that can make a line, tap the neighbour it swaps with.
    /// </summary>
    protected void Move()
    {
        Unit u = M.CapableForCombo[0];
        Unit target = u.swapPotention;
        Player.Tap(u.gameObject);
        Player.Step();
        Player.Tap(target.gameObject);
        Player.Step();
        WaitForTouch();
    }

    protected void WaitForTouch()
    {
        for (int i = 0; i < 1500 && !M.canTouch && !M.gameIsOver; i++) Player.Step();
    }

    /// <summary>
    /// The enemy is down to its last blow: the next move wins.
    /// </summary>
    protected void WinWithAMove()
    {
        M.AI.LooseLife(M.AI.life);
        Move();
        Player.Run(2);
    }

    protected void PlayUntilOver(int moves = 60)
    {
        for (int i = 0; i < moves && !M.gameIsOver; i++) Move();
        Player.Run(3);
    }
}
