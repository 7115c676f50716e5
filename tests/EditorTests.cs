/*
 * Drives the up-slot editor through the player and checks the results. It covers opening the
 * editor, switching sectors by star or to the reunion sector, picking, searching, cancelling and
 * the direct-mode selection buttons. Each test checks up_slot_list, the slot texts, the cards
 * shown, row availability or selection, and any notice. Cards collects the scripts of the active
 * editor cards, and Names builds the expected card names from the tables. Each sector's cards are
 * therefore compared in order with the current data.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class EditorTests : Game
{
    static UpPrefabScript[] Cards() =>
        Player.Active().Where(o => o.name == "UpCard(Clone)").Select(o => o.GetComponent<UpPrefabScript>()).ToArray();

    /// <summary>
    /// A star of 0 matches every grade; reunion picks either the reunion rows only or every other
    /// row.
    /// </summary>
    static string[] Names(int star, bool reunion) =>
        Rows().Where(r => (star == 0 || r.grade == star) && (r.team == "reunion") == reunion).Select(r => r.name).ToArray();

    [Fact]
    public void PickingACardFillsTheFirstFreeSlotAndClosesTheEditor()
    {
        var player = Start();
        // Slot 1 is filled by name before the editor opens, so the first pick goes to the second
        // slot.
        player.Run("type SlotField1 Exusiai");
        player.Run("click SlotSet1");
        // A second click on the add button while the editor is open opens no second editor.
        player.Run("click AddUpButton");
        player.Run("click AddUpButton");
        player.Run("wait 0.1");
        Assert.Equal(1, Count("UpEditor(Clone)"));
        // The editor opens on the six-star rows outside the reunion team.
        Assert.Equal(Names(6, false), Cards().Select(c => c.text.text));
        player.Run("click Sector5");
        player.Run("wait 0.1");
        Assert.Equal(Names(5, false), Cards().Select(c => c.text.text));

        player.Run("click 德克萨斯");
        // After a pick the editor stays open for more than 0.7 s and less than 0.8 s, then closes.
        player.Run("wait 0.7");
        Assert.Equal(1, Count("UpEditor(Clone)"));
        player.Run("wait 0.1");
        Assert.Equal(0, Count("UpEditor(Clone)"));
        // The pick fills index 1, the first free slot, and shows in both the slot text and the
        // slot's own label.
        Assert.Equal((1, 5), (Data.up_slot_list[1].id, Data.up_slot_list[1].star));
        Assert.Equal("SlotText2: \"德克萨斯\"", Line(player, "SlotText2"));
        Assert.Equal("德克萨斯", Find<slotpad>("Slot2").upname.text);

        // An unavailable row's card cannot be clicked outside force mode.
        Data.four_stars[2].available = false;
        Open(player, "Sector4");
        Assert.False(Cards().Single(c => c.text.text == "末药").button.interactable);
        Assert.Equal("not interactable", player.Run("click 末药"));
        player.Run("click CancelButton");
        player.Run("wait 1");
        // In force mode the same card is tinted red (238, 70, 70) and can be picked into the next
        // free slot, index 2.
        player.Run("click ForceButton");
        Open(player, "Sector4");
        AssertColor(238, 70, 70, Cards().Single(c => c.text.text == "末药").buttonColor.color);
        player.Run("click 末药");
        Assert.Equal((2, 4), (Data.up_slot_list[2].id, Data.up_slot_list[2].star));

        player.Run("wait 1");
        // Filling slots 4 and 5 by name leaves no free slot, so the add button stops responding
        // and no editor opens.
        foreach (var slot in new[] { 4, 5 })
        {
            player.Run("type SlotField" + slot + " Kroos");
            player.Run("click SlotSet" + slot);
        }
        Assert.Equal("not interactable", player.Run("click AddUpButton"));
        Assert.Equal(0, Count("UpEditor(Clone)"));
    }

    [Fact]
    public void SearchFillsTheNextFreeSlotOrOpensOneFailureNotice()
    {
        var player = Start();
        player.Run("click AddUpButton");
        // Search accepts either an English or a Chinese name and fills the next free slot.
        player.Run("type SearchField Saria");
        player.Run("click SearchButton");
        player.Run("wait 1");
        Assert.Equal((21, 6), (Data.up_slot_list[0].id, Data.up_slot_list[0].star));
        player.Run("click AddUpButton");
        player.Run("type SearchField 克洛丝");
        player.Run("click SearchButton");
        player.Run("wait 1");
        Assert.Equal((2, 3), (Data.up_slot_list[1].id, Data.up_slot_list[1].star));

        // The row behind this name starts unavailable, so the search finds nothing. A second click
        // opens no second notice, the editor stays open and slot index 2 stays empty.
        player.Run("click AddUpButton");
        player.Run("type SearchField 霜星");
        player.Run("click SearchButton");
        player.Run("click SearchButton");
        Assert.Equal(1, Count("Notice(Clone)"));
        Assert.Equal("查询失败", Find<NoticeSetContent>("Notice(Clone)").title.text);
        Assert.Equal(1, Count("UpEditor(Clone)"));
        Assert.Equal(-1, Data.up_slot_list[2].star);
    }

    [Fact]
    public void CancelClosesTheEditorAndFillsNothing()
    {
        var player = Start();
        Open(player, "Sector3");
        // A card clicked after cancel, while the editor is closing, fills nothing.
        player.Run("click CancelButton");
        player.Run("click 芬");
        player.Run("wait 0.8");
        Assert.Equal(0, Count("UpEditor(Clone)"));
        Assert.All(Data.up_slot_list, slot => Assert.Equal(-1, slot.star));
    }

    [Fact]
    public void Sector28TogglesReunionCharactersAndLeavesNoCardBehind()
    {
        // The reunion sector lists the reunion rows of every grade.
        var player = Open(Start(), "Sector28");
        Assert.Equal(Names(0, true), Cards().Select(c => c.text.text));
        // Here a click toggles the row's availability (six-star row 22 for this card) and its
        // colour: orange when available, white when not.
        player.Run("click 霜星");
        player.Run("wait 0.1");
        Assert.True(Data.six_stars[22].available);
        AssertColor(255, 172, 57, Cards().Single().buttonColor.color);
        player.Run("click 霜星");
        player.Run("wait 0.1");
        Assert.False(Data.six_stars[22].available);
        AssertColor(255, 255, 255, Cards().Single().buttonColor.color);
        // The third click leaves the row available, so the later search can find it.
        player.Run("click 霜星");
        player.Run("click Sector6");
        player.Run("wait 0.1");
        Assert.Equal(Names(6, false), Cards().Select(c => c.text.text));
        // Making a six-star and a five-star row reunion moves them out of the six-star sector. The
        // list is rebuilt from the current team fields, and no card is left over from the reunion
        // sector.
        Data.six_stars[1].team = Data.five_stars[1].team = "reunion";
        player.Run("click Sector28");
        player.Run("wait 0.1");
        player.Run("click Sector6");
        player.Run("wait 0.1");
        Assert.Equal(Names(6, false), Cards().Select(c => c.text.text));
        player.Run("type SearchField 霜星");
        player.Run("click SearchButton");
        Assert.Equal((22, 6), (Data.up_slot_list[0].id, Data.up_slot_list[0].star));

        // With every six-star row before the last made unavailable, the forced six-star must land
        // on row 22, which the toggle left available.
        for (var i = 1; i < Data.six_star_count; i++)
            Data.six_stars[i].available = false;
        Data.hasGetNum = 100;
        Find<Button>("StartButton").onClick.Invoke();
        Assert.Equal((6, 22), (Data.getStars, Data.getID));
    }

    [Fact]
    public void DirectModeCardsAndBulkButtonsChooseTheRowsToDraw()
    {
        var player = Open(Start(), "Sector5");
        // Outside direct mode the bulk buttons are shown but not interactable; in direct mode Line
        // gives null for AllSelect.
        Assert.Equal("AllSelect: (not interactable)", Line(player, "AllSelect"));
        player.Run("click CancelButton");
        player.Run("wait 1");
        player.Run("click DirectButton");
        // Row 3 is made unavailable after loading, while its isSelected stays as it was until a
        // bulk button changes it.
        Data.five_stars[3].available = false;
        Open(player, "Sector5");
        Assert.Null(Line(player, "AllSelect"));

        // In direct mode clicking a card toggles isSelected, shown white when off and orange when
        // on.
        var card = Cards().Single(c => c.text.text == Data.five_stars[1].name);
        player.Run("click " + card.text.text);
        player.Run("wait 0.1");
        Assert.False(Data.five_stars[1].isSelected);
        AssertColor(255, 255, 255, card.buttonColor.color);
        player.Run("click " + card.text.text);
        player.Run("wait 0.1");
        Assert.True(Data.five_stars[1].isSelected);
        AssertColor(255, 172, 57, card.buttonColor.color);

        // AllNoSelect clears only the open five-star tier; the six-stars keep their selection.
        player.Run("click AllNoSelect");
        Assert.DoesNotContain(Data.five_stars.Skip(1).Take(Data.five_star_count), r => r.isSelected);
        Assert.True(Data.six_stars[1].isSelected);
        player.Run("click " + card.text.text);
        // With only row 1 selected, AllReverseSelect flips every available row and leaves
        // unavailable row 3 off; AllSelect then selects every row except row 3.
        player.Run("click AllReverseSelect");
        Assert.Equal(Enumerable.Range(1, Data.five_star_count).Select(i => i != 1 && i != 3),
            Data.five_stars.Skip(1).Take(Data.five_star_count).Select(r => r.isSelected));
        player.Run("click AllSelect");
        Assert.Equal(Enumerable.Range(1, Data.five_star_count).Select(i => i != 3),
            Data.five_stars.Skip(1).Take(Data.five_star_count).Select(r => r.isSelected));
        // The unavailable row's card stays unclickable in direct mode too.
        Assert.Equal("not interactable", player.Run("click " + Data.five_stars[3].name));
    }

    [Fact]
    public void DirectModeWithAnEmptyTierDrawsNothingAndOpensOneErrorNotice()
    {
        var player = Start();
        player.Run("click DirectButton");
        Open(player, "Sector4");
        // Clearing the whole four-star tier leaves that tier with nothing to draw.
        player.Run("click AllNoSelect");
        player.Run("click CancelButton");
        player.Run("wait 1");
        foreach (var button in new[] { "StartButton", "TenButton" })
        {
            // A double click on either draw button opens one error notice, stays on the title
            // scene and counts no draw. The notice is closed before the next button is tried.
            player.Run("click " + button);
            player.Run("click " + button);
            Assert.Equal(1, Count("Notice(Clone)"));
            Assert.Equal("出现错误", Find<NoticeSetContent>("Notice(Clone)").title.text);
            Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
            Assert.Equal(0, PlayerPrefs.GetInt("gacha_total"));
            player.Run("click NoticeButton");
            player.Run("wait 1");
        }
    }
}
