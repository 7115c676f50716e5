/*
 * Plays draws through the Player's commands (type, click, wait, tap, show) and checks what they
 * leave behind: the drawn star and row, the draw counts kept in PlayerPrefs, the active scene,
 * which opening lights and effects are active, the revealed card's lines and the ten-card board.
 * Helpers map a star and id to its table row and check the opening, one reveal and the board. Each
 * check depends on the waits before it, which set how far the animations have run.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DrawTests : Game
{
    /// <summary>
    /// Any star other than 6, 5 or 4 reads the three-star table; the id indexes the row directly,
    /// and ids start at 1.
    /// </summary>
    static DataStorageScript.employee_data Row(int star, int id) =>
        (star == 6 ? Data.six_stars : star == 5 ? Data.five_stars : star == 4 ? Data.four_stars : Data.three_stars)[id];

    /// <summary>
    /// GameObject.Find returns only an object active in the hierarchy, so the root must be active
    /// for this to reach its grandchild.
    /// </summary>
    static bool Active(string root, int child, int grandchild) =>
        GameObject.Find(root).transform.GetChild(child).GetChild(grandchild).gameObject.activeInHierarchy;

    // The opening's pictures and pad sound, half way through, for the highest star drawn.
    static void AssertOpening(int star, bool frostnova)
    {
        var mimic = Data.mimicSR;
        // With mimicSR on, a draw that is not frostnova shows the five-star opening whatever its
        // star, and a frostnova draw shows neither opening. For example, star 6 with mimicSR on
        // gives five true, six false and fx false. The six-star effects also need performance 0.
        var five = star == 5 || (mimic && !frostnova);
        var six = star == 6 && !mimic && !frostnova;
        var fx = star == 6 && !frostnova && Data.performance == 0;
        // Each light root holds four light objects under its first child, and all four must agree.
        for (var i = 0; i < 4; i++)
        {
            Assert.Equal(five, Active("SRareLight", 0, i));
            Assert.Equal(six, Active("SSRareLight", 0, i));
        }
        Assert.Equal(five, Find<srareLightController>("SRareLight").normalpad.isPlaying);
        Assert.Equal(six, Find<ssrareLightController>("SSRareLight").normalpad.isPlaying);
        // Only these four parts under the effect's first child are checked.
        foreach (var part in new[] { 0, 11, 12, 14 })
            Assert.Equal(fx, Active("SSRFx", 0, part));
    }

    static void AssertReveal(Player player, int star, int id)
    {
        // Each line the player prints is compared with the drawn row's table fields, and pictures
        // and voice are matched by their resource paths.
        var row = Row(star, id);
        Assert.Equal("ResultBillboard_Mobile", SceneManager.GetActiveScene().name);
        Assert.Equal("Name: \"" + row.name + "\"", Line(player, "Name"));
        Assert.Equal("EngName: \"" + row.engName + "\"", Line(player, "EngName"));
        Assert.Equal("Type: sprite " + row.type, Line(player, "Type"));
        Assert.Equal("Avatar: sprite Avatars/" + row.sprite, Line(player, "Avatar"));
        Assert.Equal("TeamLogo: sprite TeamLogo/logo_" + row.team, Line(player, "TeamLogo"));
        // One sprite line per star is expected: a five-star reveal prints five Star lines that
        // carry a sprite.
        Assert.Equal(star, player.Run("show").Split('\n').Count(l => l.StartsWith("Star") && l.Contains("sprite")));
        Assert.Equal("RegVoice: plays EmployVoice/" + row.sprite + "/CN_011", Line(player, "RegVoice"));
    }

    [Fact]
    public void SingleDrawCountsTheCharacterPlaysTheOpeningAndRevealsIt()
    {
        var player = Start();
        // Slot 1 is filled by name before the draw; randomMode reads 2 at the end of this run.
        player.Run("type SlotField1 Exusiai");
        player.Run("click SlotSet1");
        player.Run("click StartButton");
        var (star, id) = (Data.getStars, Data.getID);
        // A single draw adds one to the total and one to the drawn character's own count, kept
        // under its sprite name.
        Assert.Equal(1, PlayerPrefs.GetInt("gacha_total"));
        Assert.Equal(1, PlayerPrefs.GetInt(Row(star, id).sprite));
        Assert.True(Row(star, id).available);
        // The draw data is already set on the click, while the opening plays in the simulator
        // scene.
        Assert.Equal("ArknightsSimulator_Mobile", SceneManager.GetActiveScene().name);
        player.Run("wait 1");
        AssertOpening(star, false);

        player.Run("wait 2");
        // Three seconds in, the reveal waits for a tap, so no name is printed yet.
        Assert.Null(Line(player, "Name"));
        player.Run("tap");
        player.Run("wait 0.05");
        AssertReveal(player, star, id);
        var greeting = Row(star, id).regText;
        var typed = Find<Text>("RegText").text;
        // At 0.05 s after the tap the greeting is only partly typed, a non-empty proper prefix;
        // two seconds later it is complete.
        Assert.True(typed.Length > 0 && typed.Length < greeting.Length && greeting.StartsWith(typed));
        player.Run("wait 2");
        Assert.Equal(greeting, Find<Text>("RegText").text);

        // SKIP leads to the retry title scene, where slot 1 still shows the name set before the
        // draw.
        player.Run("click SKIP");
        player.Run("wait 0.1");
        Assert.Equal("TitleSceneRetry", SceneManager.GetActiveScene().name);
        Assert.Equal("SlotText1: \"能天使\"", Line(player, "SlotText1"));
        Assert.Equal(2, Data.randomMode);
    }

    [Fact]
    public void TenDrawRevealsEachCardThenShowsTheBoard()
    {
        var player = Start();
        // A ten draw adds ten to the total and records the highest star drawn, which chooses the
        // opening.
        player.Run("click TenButton");
        var cards = Data.ten_card_list.ToArray();
        Assert.Equal(10, PlayerPrefs.GetInt("gacha_total"));
        Assert.Equal(cards.Max(c => c.star), Data.tenCardHighestStar);
        player.Run("wait 1");
        AssertOpening(Data.tenCardHighestStar, false);
        // At 2.1 s the first card is waiting. Each card then takes a second, a tap to reveal it
        // and a tap to move on.
        player.Run("wait 1.1");
        for (var i = 0; i < 10; i++)
        {
            player.Run("wait 1");
            player.Run("tap");
            player.Run("wait 0.05");
            AssertReveal(player, cards[i].star, cards[i].id);
            player.Run("tap");
        }
        player.Run("wait 0.1");
        AssertBoard(player, cards);
        player.Run("click BackButton");
        Assert.Equal("TitleSceneRetry", SceneManager.GetActiveScene().name);

        player.Run("wait 0.1");
        // After the performance button is clicked, the second ten draw is skipped at 2.5 s while
        // still on its first card (loadTenIndex 0), and SKIP goes straight to the board.
        player.Run("click PerformanceButton");
        player.Run("click TenButton");
        // The card list is read again because the second draw replaces it.
        cards = Data.ten_card_list.ToArray();
        player.Run("wait 2.5");
        Assert.Equal(0, Data.loadTenIndex);
        player.Run("click SKIP");
        player.Run("wait 0.1");
        AssertBoard(player, cards);
    }

    static void AssertBoard(Player player, DataStorageScript.ten_card[] cards)
    {
        Assert.Equal("TenResultBillboard_Mobile", SceneManager.GetActiveScene().name);
        // At 1.4 s each card shows its star's frame and pictures, and none of the three children
        // under child 4 is on yet.
        player.Run("wait 1.4");
        for (var i = 0; i < 10; i++)
        {
            var card = GameObject.Find("Card" + (i + 1)).transform;
            var row = Row(cards[i].star, cards[i].id);
            for (var frame = 0; frame < 4; frame++)
                Assert.Equal(frame == cards[i].star - 3, card.GetChild(frame).gameObject.activeSelf);
            Assert.Equal("CardAvatars/" + row.sprite, card.GetChild(cards[i].star - 3).GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
            // Child 5 carries the class logo, named after the row's type.
            Assert.Equal(row.type + "_logo", card.GetChild(5).GetComponent<SpriteRenderer>().sprite.name);
            Assert.DoesNotContain(Enumerable.Range(0, 3), p => card.GetChild(4).GetChild(p).gameObject.activeSelf);
        }
        player.Run("wait 0.2");
        // After 0.2 s more, child p under child 4 is on only with performance 0 and star p + 4. A
        // four-star lights child 0, a six-star child 2 and a three-star none.
        for (var i = 0; i < 10; i++)
            for (var p = 0; p < 3; p++)
                Assert.Equal(Data.performance == 0 && cards[i].star == p + 4,
                    GameObject.Find("Card" + (i + 1)).transform.GetChild(4).GetChild(p).gameObject.activeSelf);
    }

    [Fact]
    public void SuddenFlashRemovesItselfAfterItsTime()
    {
        var player = Start();
        player.Run("click StartButton");
        player.Run("wait 2.2");
        player.Run("tap");
        // The flash object is kept rather than looked up again, so the later checks rely on a
        // destroyed object comparing equal to null.
        var flash = GameObject.Find("SuddenFlash");
        Assert.True(flash);
        // The flash lasts more than 0.45 s and less than 0.55 s after the tap.
        player.Run("wait 0.45");
        Assert.True(flash);
        player.Run("wait 0.1");
        Assert.False(flash);
        Assert.Null(Line(player, "SuddenFlash"));
    }

    [Fact]
    public void OpeningShowsNoEffectsForFrostnovaAndTheSixStarOnesOtherwise()
    {
        foreach (var frostnova in new[] { true, false })
        {
            var player = Start();
            player.Run("click DirectButton");
            // Direct mode draws only selected rows. Selecting just the frostnova row, or every row
            // but it, decides whether the six-star drawn is frostnova.
            for (var i = 1; i <= Data.six_star_count; i++)
                Data.six_stars[i].isSelected = (Data.six_stars[i].sprite == "frostnova") == frostnova;
            // A dry streak of 100 forces the draw to six stars, as the dry-streak test checks.
            Data.hasGetNum = 100;
            player.Run("click StartButton");
            Assert.Equal(6, Data.getStars);
            Assert.Equal(frostnova, Data.six_stars[Data.getID].sprite == "frostnova");
            player.Run("wait 1");
            AssertOpening(6, frostnova);
        }
    }

    [Fact]
    public void CustomClassAndFactionArePicturedFromTheirPngFiles()
    {
        var player = Start();
        // The class and team pictures come from PNG files named after the custom type and team
        // under the data folder. The folder is deleted afterwards, even if a check throws.
        var folder = Path.Combine(Application.dataPath, "EmployData");
        Directory.CreateDirectory(Path.Combine(folder, "CustomTypes"));
        Directory.CreateDirectory(Path.Combine(folder, "CustomTeams"));
        File.WriteAllBytes(Path.Combine(folder, "CustomTypes", "bard.png"), Png(33, 44));
        File.WriteAllBytes(Path.Combine(folder, "CustomTeams", "siracusa.png"), Png(300, 200));
        try
        {
            // Every row of every tier gets the custom type and team, so whatever is drawn uses
            // them.
            foreach (var tier in new[] { Data.six_stars, Data.five_stars, Data.four_stars, Data.three_stars })
                for (var i = 0; i < tier.Length; i++)
                    (tier[i].type, tier[i].team) = ("bard", "siracusa");
            player.Run("click StartButton");
            player.Run("wait 2.2");
            player.Run("tap");
            // Each sprite is reported by the width and height written into its file, here 33 by 44
            // and 300 by 200.
            Assert.Equal("Type: sprite 33x44 image", Line(player, "Type"));
            Assert.Equal("TeamLogo: sprite 300x200 image", Line(player, "TeamLogo"));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    /// <summary>
    /// Width and height each fill the last two bytes of a four-byte field, high byte first, so only
    /// sizes below 65536 come through; 300 is written as 1 and 44.
    /// </summary>
    static byte[] Png(int width, int height) =>
        new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82,
            0, 0, (byte)(width >> 8), (byte)width, 0, 0, (byte)(height >> 8), (byte)height, 8, 6, 0, 0, 0 };

    [Fact]
    public void DryStreakOfOneHundredGivesASixStarAndRestartsTheCount()
    {
        Start();
        Data.hasGetNum = 100;
        // Calling onClick directly draws without going through the player's click command.
        Find<Button>("StartButton").onClick.Invoke();
        // Reaching 100 without a six-star forces one and resets the streak to 0.
        Assert.Equal(6, Data.getStars);
        Assert.Equal(0, Data.hasGetNum);

        Data.hasGetNum = 100;
        Find<Button>("TenButton").onClick.Invoke();
        Assert.Equal(6, Data.ten_card_list[0].star);
        // In a ten draw the streak restarts at each six-star and then counts the cards after the
        // last one; a last six-star at index 7 leaves 9 - 7 = 2.
        var last = Data.ten_card_list.Select(c => c.star).ToList().LastIndexOf(6);
        Assert.Equal(9 - last, Data.hasGetNum);
    }

    [Fact]
    public void NewPlayerOfferGuaranteesAFiveOrSixStarAndRestartsItsCount()
    {
        Start();
        // With the offer flag set and one draw left on its count, a single draw must give five
        // stars or more. That character is counted once, the flag is cleared and the count is
        // reset to 10.
        Data.fivestarinten = 1;
        Data.fivestarinten_count = 1;
        Find<Button>("StartButton").onClick.Invoke();
        Assert.True(Data.getStars >= 5);
        Assert.Equal(1, PlayerPrefs.GetInt(Row(Data.getStars, Data.getID).sprite));
        Assert.Equal((0, 10), (Data.fivestarinten, Data.fivestarinten_count));

        // Thirty ten draws repeat the check, each starting from a set flag, a count of 10 and no
        // dry streak.
        for (var draw = 0; draw < 30; draw++)
        {
            Data.fivestarinten = 1;
            Data.fivestarinten_count = 10;
            Data.hasGetNum = 0;
            var total = HighCounts();
            Find<Button>("TenButton").onClick.Invoke();
            var stars = Data.ten_card_list.Select(c => c.star).ToList();
            var high = stars.Count(s => s >= 5);
            Assert.True(high > 0);
            Assert.Equal(0, Data.fivestarinten);
            // The count restarts at 10 after the last card of five stars or more and drops by one
            // for each later card; a last high card at index 6 gives 10 - 3 = 7.
            Assert.Equal(10 - (9 - stars.FindLastIndex(s => s >= 5)), Data.fivestarinten_count);
            // Every five- or six-star drawn adds one to its character's count in PlayerPrefs.
            Assert.Equal(total + high, HighCounts());
        }
    }

    /// <summary>
    /// Sums the per-character draw counts over all rows graded five or more.
    /// </summary>
    static int HighCounts() => Rows().Where(r => r.grade >= 5).Sum(r => PlayerPrefs.GetInt(r.sprite));

    [Fact]
    public void DirectModeDrawsOnlySelectedRows()
    {
        var player = Start();
        player.Run("click DirectButton");
        // Only row 2 of each tier is selected, so every draw, of any star, must give id 2.
        foreach (var tier in new[] { Data.six_stars, Data.five_stars, Data.four_stars, Data.three_stars })
            for (var i = 0; i < tier.Length; i++)
                tier[i].isSelected = i == 2;
        for (var draw = 0; draw < 20; draw++)
        {
            // Alternating the streak between 100 and 0 covers both the forced six-star draw and
            // the normal one.
            Data.hasGetNum = draw % 2 == 0 ? 100 : 0;
            Find<Button>("StartButton").onClick.Invoke();
            Assert.Equal(2, Data.getID);
            Find<Button>("TenButton").onClick.Invoke();
            Assert.All(Data.ten_card_list, card => Assert.Equal(2, card.id));
        }
    }

    [Fact]
    public void UpModeDrawsASlotsUnavailableCharacterPickedInForceMode()
    {
        var player = Start();
        // Row 1 of the three-stars is made unavailable, then picked into the first slot in force
        // mode from the three-star sector.
        Data.three_stars[1].available = false;
        player.Run("click ForceButton");
        Open(player, "Sector3");
        player.Run("click 芬");
        player.Run("wait 1");
        Assert.Equal((1, 3), (Data.up_slot_list[0].id, Data.up_slot_list[0].star));
        Assert.Equal(2, Data.randomMode);
        var drawn = 0;
        // A thousand cards are drawn, and the slot's character must appear at least once even
        // though its row is unavailable.
        for (var draw = 0; draw < 100; draw++)
        {
            Find<Button>("TenButton").onClick.Invoke();
            drawn += Data.ten_card_list.Count(c => c.star == 3 && c.id == 1);
        }
        Assert.True(drawn > 0);
    }
}
