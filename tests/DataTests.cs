/*
 * Builds the data script on a new object and runs one frame. It then checks each star tier against
 * its CSV table and the first-run state: rows numbered from 1, only the frostnova row unavailable,
 * selection matching availability, a zero draw total and empty up slots.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests : Game
{
    [Fact]
    public void DataStorageLoadsEveryTierFromTheShippedTables()
    {
        Engine.Reset();
        var data = new GameObject("DataStorage").AddComponent<DataStorageScript>();
        Engine.Frame();

        var tiers = new[] { (6, data.six_stars, data.six_star_count), (5, data.five_stars, data.five_star_count),
            (4, data.four_stars, data.four_star_count), (3, data.three_stars, data.three_star_count) };
        foreach (var (star, rows, count) in tiers)
        {
            var file = Path.Combine(Application.dataPath, "Resources", "EmployData", star + "_star_data.csv");
            // The expected count is the file split on CRLF, less two pieces; a header and three
            // rows, each ending in CRLF, give five pieces, so 3.
            Assert.Equal(File.ReadAllText(file).Split("\r\n").Length - 2, count);
            for (var i = 1; i <= count; i++)
            {
                Assert.Equal(i, rows[i].id);
                Assert.Equal(star, rows[i].grade);
                Assert.Equal(rows[i].sprite != "frostnova", rows[i].available);
                Assert.Equal(rows[i].available, rows[i].isSelected);
            }
        }
        Assert.Contains(data.six_stars, r => r.sprite == "frostnova" && r.team == "reunion");
        Assert.True(PlayerPrefs.HasKey("gacha_total"));
        Assert.Equal(0, PlayerPrefs.GetInt("gacha_total"));
        Assert.All(data.up_slot_list, slot => Assert.Equal((-1, -1), (slot.id, slot.star)));
    }
}
