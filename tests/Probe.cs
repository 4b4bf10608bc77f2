using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class Probe
{
    readonly ITestOutputHelper o;
    public Probe(ITestOutputHelper o) { this.o = o; }

    [Theory]
    [InlineData(0)] [InlineData(1)] [InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)]
    [InlineData(6)] [InlineData(7)] [InlineData(8)] [InlineData(9)] [InlineData(10)]
    public void Heroes(int h)
    {
        var g = new Game();
        try
        {
            g.ToMenu();
            Game.GM.Save.choosename = World.Heroes[h];
            Game.GM.Save.chooseTreasure = h % 6;
            Game.GM.savePlayer.saveTreasure[h % 6] = 3;
            g.Do("click Canvas/TrainButton", "wait 2");
            foreach (string s in new[] { "AttackButton", "SkillOneButton", "SkillTwoButton", "SkillThreeButton", "UpButton", "UpButton", "TreasureCD" })
                g.Do("call Canvas FightPanel." + s, "wait 3");
            g.Do("call Canvas FightPanel.FallBtn", "wait 10");
            o.WriteLine($"{World.Heroes[h]} hp {Game.Room.player.health} blue {Game.Room.player.blue} pos {Game.Room.player.transform.position}");
        }
        finally { foreach (var e in Engine.Errors) o.WriteLine(e); foreach (var l in g.Log.Where(l => l.StartsWith("Exception")).Take(5)) o.WriteLine(l); }
        Assert.Empty(Engine.Errors);
    }
}
