/*
 * Checks what the save data and store calls keep: best stars per level, the selected level, the
 * unlocked count, the remove-ads and unlock-all purchases, and the interstitial shown after a long
 * absence. Restarts with first: false confirm that the values read back.
 */
using System.Reflection;
using UnityEngine;
using static Game;

public class StoreTests
{
    [Fact]
    public void ProgressKeepsTheBestStarsAndReadsBackAfterARestart()
    {
        Game.Start();
        Store.AddLevelData(2, 2);
        // A lower star count does not replace a higher one.
        Store.AddLevelData(2, 1);
        Assert.Equal(2, Store.GetLevelStar(2));
        Store.AddLevelData(3, 4);
        Store.AddLevelData(2, 3);
        // Each entry is saved as a level,stars pair followed by #.
        Assert.Equal("2,3#3,4#", PlayerPrefs.GetString("save_level_data", ""));
        Store.SetCurSelectLevel(13);
        // 13 is past the last level, so the selection falls back to 1.
        Assert.Equal(1, Store.CurSelectLevel);
        Store.SetCurSelectLevel(5);
        PlayerPrefs.SetInt("save_unlock_level", 3);
        PlayerPrefs.Save();

        Game.Start(first: false);
        Assert.Equal(5, Store.CurSelectLevel);
        Assert.Equal(3, Store.GetLevelStar(2));
        Assert.Equal(4, Store.GetLevelStar(3));
        // A stored unlock level of 3 reads back as 10, which leaves 11 locked.
        Assert.Equal(10, Store.UnlockLevel);
        Assert.False(Store.IsLockedLevel(10));
        Assert.True(Store.IsLockedLevel(11));
    }

    [Fact]
    public void RemoveAdsIsUnpaidUntilTheStoreAnswersThenBannerInterstitialsAndButtonAreGoneForGood()
    {
        Game.Start();
        Tap<StartUI>("OnRemoveAdsBtnClick");
        Assert.Contains("android: buyProduct remove_ads", Out);
        Engine.Frames(0.5f);
        Assert.False(SDKManager.Instance.IsNoAD());
        Assert.True(Shown("removeAdsBtn"));
        Assert.False(Shown("WaitUI"));

        SDKManager.Instance.M2U_Buycompleted("remove_ads");
        Engine.Frame();
        Assert.Contains("android: hideBanner", Out);
        Assert.False(Shown("removeAdsBtn"));

        Game.Start(first: false);
        // After the purchase, a restart makes no banner calls, and a lost level shows no
        // interstitial.
        Assert.DoesNotContain("Banner", Out);
        Assert.False(Shown("removeAdsBtn"));
        Play();
        Manager.OnOver(false);
        Engine.Frames(1.05f);
        Assert.Equal(Game_State.GAME_ST_FAILED, State);
        Assert.DoesNotContain("showAdChaping", Out);
    }

    [Fact]
    public void TheUnlockItemOpensEveryLevel()
    {
        Game.Start();
        SDKManager.Instance.M2U_RestoreCompelete("unlock_all_levels");
        Assert.Equal(12, Store.UnlockLevel);
        Assert.False(Store.IsLockedLevel(12));
        // The unlock-all item also counts as no ads.
        Assert.True(SDKManager.Instance.IsNoAD());
    }

    static void Away(long seconds)
    {
        Engine.Focus(false);
        FieldInfo left = typeof(SDKManager).GetField("enterBackTime", BindingFlags.Instance | BindingFlags.NonPublic);
        // enterBackTime is private, so reflection moves it back by the given seconds to make the
        // absence look that long before focus returns.
        left.SetValue(SDKManager.Instance, (long)left.GetValue(SDKManager.Instance) - seconds);
        Engine.Focus(true);
        Engine.Frames(2.1f);
    }

    [Fact]
    public void AnInterstitialShowsOnReturnAfterThreeMinutesAway()
    {
        Game.Start();
        Away(170);
        Assert.DoesNotContain("showAdChaping", Out);
        // An absence of 170 seconds shows no interstitial, and 180 seconds shows one.
        Away(180);
        Assert.Contains("android: showAdChaping", Out);
    }
}
