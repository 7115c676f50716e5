/*
 * Covers the title menu. The tests check the start-up state (loaded tables, music and a random
 * title voice), the mode, force, offer, quality and music toggles, and UP slot entry by name. They
 * also cover the help and event notices and how state carries over when the retry title scene is
 * reloaded. Most tests click a button, wait long enough for its transition, then check the
 * DataStorage fields and the labels in the show dump.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void StartLoadsTheTablesPlaysTheMusicAndOneAvailableCharactersTitleVoice()
    {
        var player = Start();
        // 22 six-star rows are loaded at start; Rows uses this count to take entries after index
        // 0.
        Assert.Equal(22, Data.six_star_count);
        Assert.Equal("BGM: plays Music/title", Line(player, "BGM"));
        Assert.Equal("BGMButtonLabel: \"ON\"", Line(player, "BGMButtonLabel"));
        var all = Rows();
        // Restarts the title scene 100 times so that many random voice picks are checked. Each
        // pick must name an available row other than the one whose engName is Catapult.
        for (var run = 0; run < 100; run++)
        {
            var voice = Line(player, "TitleVoice");
            Assert.Matches("^TitleVoice: plays EmployVoice/[a-z]+/CN_037$", voice);
            // "TitleVoice: plays EmployVoice/x/CN_037" split on '/' puts the sprite name x at
            // index 1.
            var sprite = voice.Split('/')[1];
            Assert.Contains(all, r => r.sprite == sprite && r.available && r.engName != "Catapult");
            // The retry test below shows that a reload with this flag still set plays no title
            // voice, so clearing it here makes each reload pick a new voice.
            Data.isArknightsStart = false;
            SceneManager.LoadScene("TitleSceneRetry");
            player.Run("wait 0.04");
        }
    }

    [Fact]
    public void ModeButtonsSetTheModeAndHighlightTheSelectedOne()
    {
        var player = Start();
        player.Run("click UpButton");
        player.Run("wait 0.5");
        // randomMode is 2 for up, 3 for direct and 1 for normal, as this test and the two that
        // follow assert.
        Assert.Equal(2, Data.randomMode);
        Assert.Equal("NowStatus: \"Now status: up\"", Line(player, "NowStatus"));
        // The selected mode button turns blue (1, 151, 214) with an opaque selector, while the
        // others stay grey (86) with a transparent selector.
        AssertColor(1, 151, 214, Find<Image>("UpButton").color);
        Assert.Equal(1f, Find<UpButtonClick>("UpButton").selector.color.a);
        AssertColor(86, 86, 86, Find<Image>("NormalButton").color);
        Assert.Equal(0f, Find<NormalButtonClick>("NormalButton").selector.color.a);

        player.Run("click DirectButton");
        player.Run("wait 0.5");
        Assert.Equal(3, Data.randomMode);
        Assert.Equal("UpOrDirectTip: \"点击编辑定向干员\"", Line(player, "UpOrDirectTip"));
        AssertColor(1, 151, 214, Find<Image>("DirectButton").color);
        AssertColor(86, 86, 86, Find<Image>("UpButton").color);

        player.Run("click NormalButton");
        player.Run("wait 0.5");
        Assert.Equal(1, Data.randomMode);
        Assert.Equal("NowStatus: \"Now status: normal\"", Line(player, "NowStatus"));
        Assert.Equal("UpOrDirectTip: \"点击添加 UP 干员\"", Line(player, "UpOrDirectTip"));
        AssertColor(1, 151, 214, Find<Image>("NormalButton").color);
    }

    [Fact]
    public void ForceButtonFlipsForceModeAndTurnsRed()
    {
        var player = Start();
        player.Run("click ForceButton");
        player.Run("wait 0.5");
        // forcemode switches between 1 and 0, and the button turns red only while it is 1.
        Assert.Equal(1, Data.forcemode);
        AssertColor(238, 70, 70, Find<Image>("ForceButton").color);
        player.Run("click ForceButton");
        player.Run("wait 0.5");
        Assert.Equal(0, Data.forcemode);
        AssertColor(86, 86, 86, Find<Image>("ForceButton").color);
    }

    [Fact]
    public void NewPlayerButtonTogglesTheOfferAndRestartsItsCount()
    {
        var player = Start();
        // Seeding the count with 3 shows that enabling the offer restarts it at 10, as read from
        // the FiveInTen label.
        Data.fivestarinten_count = 3;
        player.Run("click NewPlayerButton");
        player.Run("wait 0.5");
        Assert.Equal(1, Data.fivestarinten);
        Assert.Equal("NewPlayerButtonLabel: \"新寻访特惠启用\"", Line(player, "NewPlayerButtonLabel"));
        Assert.Equal("FiveInTen: \"10\"", Line(player, "FiveInTen"));
        Assert.Equal(1f, Find<CanvasGroup>("FiveInTen").alpha);
        player.Run("click NewPlayerButton");
        player.Run("wait 0.5");
        Assert.Equal(0, Data.fivestarinten);
        Assert.Equal("NewPlayerButtonLabel: \"新寻访特惠禁用\"", Line(player, "NewPlayerButtonLabel"));
        Assert.Equal(0f, Find<CanvasGroup>("FiveInTen").alpha);
    }

    [Fact]
    public void PerformanceButtonSwitchesTheQualityMode()
    {
        var player = Start();
        Assert.Equal("PerformanceButtonLabel: \"画质优先模式\"", Line(player, "PerformanceButtonLabel"));
        player.Run("click PerformanceButton");
        // The label switches as soon as the button is clicked, with no wait, and a second click
        // restores the quality label.
        Assert.Equal(1, Data.performance);
        Assert.Equal("PerformanceButtonLabel: \"性能优先模式\"", Line(player, "PerformanceButtonLabel"));
        player.Run("click PerformanceButton");
        Assert.Equal("PerformanceButtonLabel: \"画质优先模式\"", Line(player, "PerformanceButtonLabel"));
    }

    [Fact]
    public void MusicButtonPausesAndResumesTheMusic()
    {
        var player = Start();
        player.Run("click BGMButton");
        Assert.Equal("BGMButtonLabel: \"OFF\"", Line(player, "BGMButtonLabel"));
        // A null BGM line means nothing is playing; the toggle is then clicked again through the
        // object named OFF.
        Assert.Null(Line(player, "BGM"));
        player.Run("click OFF");
        Assert.Equal("BGMButtonLabel: \"ON\"", Line(player, "BGMButtonLabel"));
        Assert.Equal("BGM: plays Music/title", Line(player, "BGM"));
    }

    [Fact]
    public void SlotsAreSetByNameAndEmptied()
    {
        var player = Start();
        // Typing a name and pressing the set button fills the slot. 能天使 resolves to id 1 at six
        // stars and Texas to id 1 at five stars, so id and star are both needed to identify an
        // entry.
        player.Run("type SlotField1 能天使");
        player.Run("click SlotSet1");
        player.Run("wait 0.1");
        Assert.Equal((1, 6), (Data.up_slot_list[0].id, Data.up_slot_list[0].star));
        Assert.Equal("SlotText1: \"能天使\"", Line(player, "SlotText1"));
        Assert.Equal("能天使", Find<slotpad>("Slot1").upname.text);
        // Filling a slot while in normal mode switches to up mode, with no warning.
        Assert.Equal(2, Data.randomMode);
        Assert.Equal(0, Count("NotUpWarning"));

        // Back in normal mode, filling a slot keeps mode 1 and shows exactly one NotUpWarning.
        player.Run("click NormalButton");
        player.Run("type SlotField2 Texas");
        player.Run("click SlotSet2");
        player.Run("wait 0.1");
        Assert.Equal((1, 5), (Data.up_slot_list[1].id, Data.up_slot_list[1].star));
        Assert.Equal(1, Data.randomMode);
        Assert.Equal(1, Count("NotUpWarning"));

        // 霜星 leaves slot 2 holding Texas, while an empty name empties the slot (star -1, text
        // "Empty").
        player.Run("type SlotField2 霜星");
        player.Run("click SlotSet2");
        Assert.Equal((1, 5), (Data.up_slot_list[1].id, Data.up_slot_list[1].star));
        player.Run("type SlotField2");
        player.Run("click SlotSet2");
        Assert.Equal(-1, Data.up_slot_list[1].star);
        Assert.Equal("SlotText2: \"Empty\"", Line(player, "SlotText2"));

        // Clicking a slot pad also empties it. With both slots now empty the warning goes away.
        player.Run("click Slot1");
        Assert.Equal(-1, Data.up_slot_list[0].star);
        Assert.Equal("未指定", Find<slotpad>("Slot1").upname.text);
        Assert.Equal(0, Count("NotUpWarning"));

        // An entry written straight into slot index 4 is reset to star -1 within 0.1 s, so slot
        // contents are rechecked every frame or so, not only when the set buttons are used.
        Data.up_slot_list[4].id = 22;
        Data.up_slot_list[4].star = 6;
        player.Run("wait 0.1");
        Assert.Equal(-1, Data.up_slot_list[4].star);
    }

    [Fact]
    public void HelpButtonOpensOneNoticeThatItsButtonCloses()
    {
        var player = Start();
        player.Run("click HelpButton");
        // The repeated click checks that the help notice opens only once.
        player.Run("click HelpButton");
        Assert.Equal(1, Count("Notice(Clone)"));
        var notice = Find<NoticeSetContent>("Notice(Clone)");
        Assert.Equal("使用说明", notice.title.text);
        // The content must contain real line breaks, not literal backslash-n sequences.
        Assert.Contains("\n", notice.content.text);
        Assert.DoesNotContain("\\n", notice.content.text);
        Assert.Equal("NoticeButtonLabel: \"了解\"", Line(player, "NoticeButtonLabel"));

        player.Run("click NoticeButton");
        // The notice still exists 0.7 s after its button and is gone by 0.9 s; after that, help
        // can open it again.
        player.Run("wait 0.7");
        Assert.Equal(1, Count("Notice(Clone)"));
        player.Run("wait 0.2");
        Assert.Equal(0, Count("Notice(Clone)"));
        player.Run("click HelpButton");
        Assert.Equal(1, Count("Notice(Clone)"));
    }

    [Fact]
    public void NewYearSlotsOpenTheEventNoticeOnceAndItsDeclineOnChange()
    {
        var player = Start();
        // Putting these three names into slots 1–3 sets isNewYear2020 and opens the event notice
        // once. Emptying slot 3 clears the flag and adds the decline notice, while the first
        // notice stays.
        foreach (var (slot, name) in new[] { (1, "伊芙利特"), (2, "塞雷娅"), (3, "赫默") })
        {
            player.Run("type SlotField" + slot + " " + name);
            player.Run("click SlotSet" + slot);
        }
        player.Run("wait 0.5");
        Assert.Equal(1, Data.isNewYear2020);
        Assert.Equal(1, Count("NewYear2020Notice(Clone)"));
        Assert.Equal(0, Count("NewYear2020NoticeDecline(Clone)"));

        player.Run("type SlotField3");
        player.Run("click SlotSet3");
        player.Run("wait 0.5");
        Assert.Equal(0, Data.isNewYear2020);
        Assert.Equal(1, Count("NewYear2020Notice(Clone)"));
        Assert.Equal(1, Count("NewYear2020NoticeDecline(Clone)"));
    }

    [Fact]
    public void RetryMenuKeepsTheStateWithoutRestartingMusicOrVoice()
    {
        var player = Start();
        // The slot is filled by its English name; after the reload it shows the Chinese name.
        player.Run("type SlotField1 Exusiai");
        player.Run("click SlotSet1");
        player.Run("click DirectButton");
        player.Run("click BGMButton");
        SceneManager.LoadScene("TitleSceneRetry");
        // The reload keeps a single DataStorage and a single BGM object, so the mode, the slots
        // and the paused music all carry over. No title voice plays because isArknightsStart is
        // not cleared first.
        player.Run("wait 0.5");

        Assert.Equal("TitleSceneRetry", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Count("DataStorage"));
        Assert.Equal(1, Count("BGM"));
        Assert.Null(Line(player, "BGM"));
        Assert.Equal("BGMButtonLabel: \"OFF\"", Line(player, "BGMButtonLabel"));
        Assert.Null(Line(player, "TitleVoice"));
        Assert.Equal(3, Data.randomMode);
        Assert.Equal("SlotText1: \"能天使\"", Line(player, "SlotText1"));
        Assert.Equal("能天使", Find<slotpad>("Slot1").upname.text);
    }
}
