/*
 * Drives scenes through GameTest's Run commands (scene, click, type, wait, key) and then checks
 * PlayerPrefs, UI text, transforms and visibility. It covers redeeming gift codes in scene 0,
 * refusing bad ones, sliding the gift panel away on a press, the reward tip's animation, and scene
 * 2's sound setting and Escape reload.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu's gift code and reward tip (scene 0), and scene 2.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void AGiftCodePaysOnceThenThePanelCloses()
    {
        // A good code adds 100 Cash and clears the field. The tip then floats up and fades, and
        // the panel closes once both waits (1 s + 1.6 s) have passed.
        Run("scene 0", "click GiftUI.SetActive true", "type field AMNZSJS2024", "click GiftUI.OnOKBtnClick");
        Assert.Equal("兑换成功！！！", TextOf("tips"));
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("", Find("field").GetComponent<InputField>().text);
        Run("wait 1");
        Assert.True(Find("tips").transform.localPosition.y > 0);
        Assert.True(Find("tips").GetComponent<Text>().color.a < 1);
        Run("wait 1.6");
        Assert.False(Shown("GiftUI"));
        // The tip returns to y 0 after the panel closes, so the next message starts from its
        // resting place.
        Assert.Equal(0f, Find("tips").transform.localPosition.y);
    }

    [Fact]
    public void EmptyUsedAndWrongCodesAreRefused()
    {
        // Cash starts at 5 so the last assert can prove that no refused code changed it.
        PlayerPrefs.SetInt("Cash", 5);
        // An empty field gets a prompt and the panel stays shown. The 2.6 s wait lets the tip
        // animation finish before the next try.
        Run("scene 0", "click GiftUI.SetActive true", "click GiftUI.OnOKBtnClick", "wait 2.6");
        Assert.Equal("请输入兑换码~", TextOf("tips"));
        Assert.True(Shown("GiftUI"));
        foreach (var code in new[] { "HELLO", "AMNZSJSxyz" })
        {
            Run("type field " + code, "click GiftUI.OnOKBtnClick", "wait 2.6");
            Assert.Equal("兑换码错误!!!", TextOf("tips"));
            Run("click GiftUI.SetActive true");
        }
        // With the "AMNZSJS" key set to 1, a code with that prefix gets the once-only message and
        // pays nothing.
        PlayerPrefs.SetInt("AMNZSJS", 1);
        Run("type field AMNZSJS7", "click GiftUI.OnOKBtnClick");
        Assert.Equal("同种类型的兑换码只能使用一次哦～", TextOf("tips"));
        Assert.Equal(5, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void APressSlidesTheGiftPanelDownAndHidesIt()
    {
        // The panel gets 0.6 s to finish opening. Halfway through the press slide it lies between
        // 0 and -1120, and it ends hidden at -1120.
        Run("scene 0", "click GiftUI.SetActive true", "wait 0.6", "click GiftUI.OnPointerDown", "wait 0.3");
        Assert.InRange(Find("GiftUI").GetComponent<RectTransform>().anchoredPosition.y, -1119, -1);
        Run("wait 0.3");
        Assert.False(Shown("GiftUI"));
        Assert.Equal(-1120f, Find("GiftUI").GetComponent<RectTransform>().anchoredPosition.y);
    }

    [Fact]
    public void TheRewardTipShowsItsSpriteSpinsAndSlidesOut()
    {
        // Index 1 shows the "truck" sprite, and by 0.5 s the effect has spun past 10 degrees.
        Run("scene 0", "click GetItemTips.SetActive true", "click GetItemTips.InitGetItemTips 1", "wait 0.5");
        Assert.Equal("truck", Find("rewardImg").GetComponent<Image>().sprite.name);
        Assert.True(Find("effect").transform.eulerAngles.z > 10);
        // OK plays MenuScript's audio and slides the tip up to +1120, the opposite side from the
        // gift panel's -1120.
        Run("click GetItemTips.OnOKBtnClick", "wait 0.6");
        Assert.True(Find("MenuScript").GetComponent<AudioSource>().isPlaying);
        Assert.False(Shown("GetItemTips"));
        Assert.Equal(1120f, Find("GetItemTips").GetComponent<RectTransform>().anchoredPosition.y);
    }

    [Fact]
    public void LevelSelectionTakesSoundFromPrefsAndEscapeReloadsIt()
    {
        // The string "false" mutes the listener. After Escape reloads the scene, the old
        // GameModeScript compares equal to null and a new one exists.
        PlayerPrefs.SetString("Sound", "false");
        Run("scene 2");
        Assert.Equal(0f, AudioListener.volume);
        var script = Object.FindObjectOfType<GameModeScript>();
        Run("key Escape");
        Assert.True(script == null);
        Assert.NotNull(Object.FindObjectOfType<GameModeScript>());
    }
}
