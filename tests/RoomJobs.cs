using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 15 to 25: the rooms, run through the host's scenes with its own commands.</summary>
public class RoomJobs
{
    /// <summary>Hits an enemy or boss through its own Hit until it has died and is gone.</summary>
    public static void Kill(Game g, Enemy e)
    {
        for (int i = 0; i < 100 && e != null; i++)
        {
            if (e is BossFather boss) boss.Hit(100000, e.transform, 0, 0, 2);
            else ((EnemyFather)e).Hit(100000, e.transform, 0, 0, 2);
            g.Do("wait 0.5");
        }
        Assert.True(e == null);
    }
}
