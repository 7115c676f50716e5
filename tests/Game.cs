using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The engine is static: every test starts from Engine.Reset().</summary>
[Collection("engine")]
public abstract class Game
{
    protected static Player Start()
    {
        Engine.Reset();
        return new Player();
    }

    protected static DataStorageScript Data => GameObject.Find("DataStorage").GetComponent<DataStorageScript>();

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static string Line(Player player, string name) =>
        player.Run("show").Split('\n').FirstOrDefault(l => l.StartsWith(name + ": "));
}
