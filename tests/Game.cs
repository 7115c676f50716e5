/*
 * Shared base for the xUnit tests. Each test calls Start to reset the static engine and get a
 * Player, drives it with text commands, then reads state back through scene lookups and the "show"
 * dump. Test parallelization is off and every subclass shares one collection, because all tests
 * change the same static engine.
 */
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

    /// <summary>
    /// Returns the whole "Name: value" line from the show dump, or null when no line starts with
    /// the name and a colon; tests rely on that null to check that something is absent.
    /// </summary>
    protected static string Line(Player player, string name) =>
        player.Run("show").Split('\n').FirstOrDefault(l => l.StartsWith(name + ": "));

    /// <summary>Opens the rate-up editor on a tier, its cards started.</summary>
    protected static Player Open(Player player, string sector)
    {
        player.Run("click AddUpButton");
        player.Run("click " + sector);
        player.Run("wait 0.1");
        return player;
    }

    protected static int Count(string name) => Player.Active().Count(o => o.name == name);

    /// <summary>Every loaded row, six-stars first.</summary>
    protected static DataStorageScript.employee_data[] Rows() =>
        new[] { (Data.six_stars, Data.six_star_count), (Data.five_stars, Data.five_star_count),
            (Data.four_stars, Data.four_star_count), (Data.three_stars, Data.three_star_count) }
        .SelectMany(tier => tier.Item1.Skip(1).Take(tier.Item2)).ToArray();

    /// <summary>
    /// Takes channels on a 0–255 scale and compares them with Unity's 0–1 floats to three decimals,
    /// so 151 becomes 0.592.
    /// </summary>
    protected static void AssertColor(float r, float g, float b, Color color)
    {
        Assert.Equal(r / 255, color.r, 3);
        Assert.Equal(g / 255, color.g, 3);
        Assert.Equal(b / 255, color.b, 3);
    }
}
