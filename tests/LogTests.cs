/*
 * Covers the gacha log and the about panel. After thirty draws made with the ten-pull button, the
 * retry title scene is reloaded. The tests then check that the log opens only once and fades in,
 * that it reports the totals, and that it fills one card per loaded row over several frames. They
 * also check that clearing asks for confirmation before it zeroes the stored counts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LogTests : Game
{
    static Transform CardParent => Find<GachaUIScript>("GachaLogUI(Clone)").cardParent.transform;

    /// <summary>
    /// Three ten-pull clicks give the 30 draws that the totals below expect; the short wait lets
    /// the scene reload take effect before any button is clicked.
    /// </summary>
    static Player AfterThirtyDraws()
    {
        var player = Start();
        for (var draw = 0; draw < 3; draw++)
            Find<Button>("TenButton").onClick.Invoke();
        SceneManager.LoadScene("TitleSceneRetry");
        player.Run("wait 0.1");
        return player;
    }

    [Fact]
    public void LogFadesInCountsTheDrawsAndListsEveryCharacterOneCardAFrame()
    {
        var player = AfterThirtyDraws();
        player.Run("click GachaLogButton");
        // A second click while the log is open must not create another instance, as the count
        // check that follows asserts.
        player.Run("click GachaLogButton");
        Assert.Equal(1, Count("GachaLogUI(Clone)"));
        Assert.True(Find<CanvasGroup>("GachaLogUI(Clone)").alpha < 1);
        // 30 draws at 600 each gives the 18000 shown in the total line.
        Assert.Equal("Total: \"您已寻访 30 次，共计消耗 18000 枚合成玉（约为 100 颗至纯源石）\"", Line(player, "Total"));
        // Steps about one 60 Hz frame at a time until the first card exists; the fade-in must
        // already be complete by then.
        while (CardParent.childCount == 0)
            player.Run("wait 0.0167");
        Assert.Equal(1f, Find<CanvasGroup>("GachaLogUI(Clone)").alpha);
        player.Run("wait 0.05");
        // Only four cards exist 0.05 s later, so cards are added gradually rather than all at
        // once.
        Assert.Equal(4, CardParent.childCount);

        player.Run("wait 2");
        // Cards follow the same order as Rows, six-stars first, so index i of the card list
        // matches row i.
        var rows = Rows();
        Assert.Equal(rows.Length, CardParent.childCount);
        for (var i = 0; i < rows.Length; i++)
        {
            var card = CardParent.GetChild(i).GetComponent<CharCardScript>();
            var count = PlayerPrefs.GetInt(rows[i].sprite);
            // Cards alternate between the up and down prefabs by position, starting with up at
            // index 0.
            Assert.Equal(i % 2 == 0 ? "CharCardUp(Clone)" : "CharCardDown(Clone)", card.name);
            Assert.Equal(rows[i].name, card.charnametag.text);
            Assert.Equal("获得数量 : " + count, card.getnum.text);
            // Owned when the stored count is positive; otherwise the row's available flag picks
            // between the two unowned labels.
            Assert.Equal(count > 0 ? "已获得" : rows[i].available ? "未获得" : "非寻访", card.getstatus.text);
            Assert.Equal("CharCard/gacha_card_star_" + rows[i].grade, card.starpad.sprite.name);
            Assert.Equal(count > 0 ? "CharCard/gacha_card_" + rows[i].grade : "CharCard/gacha_card_disa", card.bg.sprite.name);
            Assert.Equal("CardAvatars/" + rows[i].sprite, card.character.sprite.name);
        }
        // Each draw is counted under exactly one row's sprite key, so the per-row counts add up to
        // the 30 draws.
        Assert.Equal(30, rows.Sum(r => PlayerPrefs.GetInt(r.sprite)));

        player.Run("click ExitButton");
        // After 0.3 s the panel is destroyed, and reopening it gives a fresh single instance.
        player.Run("wait 0.3");
        Assert.Equal(0, Count("GachaLogUI(Clone)"));
        player.Run("click GachaLogButton");
        Assert.Equal(1, Count("GachaLogUI(Clone)"));
    }

    [Fact]
    public void ClearingAsksOnceThenZeroesEveryCountAndClosesTheLog()
    {
        var player = AfterThirtyDraws();
        player.Run("click GachaLogButton");
        player.Run("wait 2");
        var log = Find<GachaUIScript>("GachaLogUI(Clone)");
        // The first click only asks for confirmation and the second one starts clearing.
        player.Run("click ClearButton");
        Assert.Equal("ClearButtonLabel: \"确认清除吗\"", Line(player, "ClearButtonLabel"));
        player.Run("click ClearButton");
        Assert.Equal("ClearButtonLabel: \"正在清除\"", Line(player, "ClearButtonLabel"));
        player.Run("click ExitButton");
        // Status is read right after exit, before the wait, while clearing is still in progress.
        Assert.Equal(1, log.status);
        player.Run("wait 2");
        Assert.Equal("已清除", log.clearText.text);
        Assert.Equal(0, Count("GachaLogUI(Clone)"));
        Assert.Equal(0, PlayerPrefs.GetInt("gacha_total"));
        Assert.All(Rows(), r => Assert.Equal(0, PlayerPrefs.GetInt(r.sprite)));
    }

    [Fact]
    public void AboutPanelFadesInAndItsExitRemovesIt()
    {
        var player = Start();
        player.Run("click AboutButton");
        // The repeated click checks that only one About panel is created.
        player.Run("click AboutButton");
        Assert.Equal(1, Count("About(Clone)"));
        Assert.True(Find<CanvasGroup>("About(Clone)").alpha < 1);
        player.Run("wait 0.5");
        Assert.Equal(1f, Find<CanvasGroup>("About(Clone)").alpha);
        player.Run("click ExitButton");
        player.Run("wait 0.1");
        // The panel still exists 0.1 s after exit and is gone by 0.3 s, so it is removed after a
        // short fade.
        Assert.Equal(1, Count("About(Clone)"));
        player.Run("wait 0.2");
        Assert.Equal(0, Count("About(Clone)"));
    }
}
