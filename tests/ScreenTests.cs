/*
 * Drives the screen flow through button taps: winning, going on to the next level or back to level
 * select, and the tip shown for level 11, the first locked level, with its try, unlock and close
 * buttons. Win and UnlockTip are shared setups, and each test begins with Game.Start.
 */
using UnityEngine;
using static Game;

public class ScreenTests
{
    static void Win()
    {
        Manager.OnOver(true);
        // Just over a second of frames passes before the success screen is the only one shown.
        Engine.Frames(1.05f);
        Assert.Equal(new[] { "SuccessUI" }, ShownScreens());
    }

    [Fact]
    public void SuccessNextPlaysTheNextLevelOrSelectsItWhenLocked()
    {
        Game.Start();
        Play();
        Win();
        Tap<SuccessUI>("OnNextBtnClick");
        Assert.Equal(new[] { "GameUI" }, ShownScreens());
        Assert.Equal(2, Store.CurSelectLevel);
        Assert.Equal(6, BrickManager.Instance.brickPool.Count());

        Win();
        Tap<SuccessUI>("OnSelectBtnClick");
        Assert.Equal(new[] { "SelectUI" }, ShownScreens());
        // From level 2, End jumps to 12 and two Last taps step down to 10. Winning 10 makes Next
        // reach 11, which is locked, so the game stays at select with the lock shown.
        Tap<SelectUI>("OnEndBtnClick");
        Tap<SelectUI>("OnLastBtnClick");
        Tap<SelectUI>("OnLastBtnClick");
        Tap<SelectUI>("OnStartBtnClick");
        Win();
        Tap<SuccessUI>("OnNextBtnClick");
        Assert.Equal(Game_State.GAME_ST_SELECT, State);
        Assert.Equal(11, Store.CurSelectLevel);
        Assert.True(Shown("lockImg"));
    }

    // Level 11, the first locked one, and its unlock tip.
    static void UnlockTip()
    {
        Game.Start();
        Tap<StartUI>("OnStartBtnClick");
        // Start selects level 1 and End moves to 11. Starting a locked level opens the tip over
        // SelectUI.
        Tap<SelectUI>("OnEndBtnClick");
        Tap<SelectUI>("OnStartBtnClick");
        Assert.Equal(new[] { "SelectUI", "UnlockTipUI" }, ShownScreens());
    }

    [Fact]
    public void TryPlaysALockedLevelWithOneLifeAndEndsAtSelectWithoutStars()
    {
        UnlockTip();
        Tap<UnlockTipUI>("OnTryBtnClick");
        Assert.Contains("android: showAdReward MODE_TRYPLAY False", Out);
        Engine.Frames(0.5f);
        Assert.Equal(new[] { "GameUI" }, ShownScreens());
        Assert.Equal(1, Store.CurLife);

        Launch(360);
        Until(() => BrickManager.Instance.brickPool.Count() < 15, 3);
        Miss();
        Assert.Equal(Game_State.GAME_ST_SELECT, State);
        Assert.Equal(new[] { "SelectUI" }, ShownScreens());
        Assert.Equal(0, Store.GetLevelStar(11));
        Assert.True(Store.IsLockedLevel(11));
        // A lost try has no second life. It returns to select with no stars, leaves 11 locked, and
        // the select screen shows the level's fifteen bricks again.
        Assert.Equal(15, BrickManager.Instance.brickPool.Count());
    }

    [Fact]
    public void AWonTryEndsAtSelectToo()
    {
        UnlockTip();
        SDKManager.Instance.M2U_ShowAdRewardComplete(SDKManager.MODE_TRYPLAY);
        // Fourteen of the fifteen bricks are destroyed, so the collision with the last one wins
        // the level.
        for (int i = 1; i < 15; i++) BrickManager.Instance.brickPool.Element(0).Destroy();
        BrickManager.Instance.brickPool.Element(0).SendMessage("OnCollisionEnter2D", null);
        Assert.Equal(Game_State.GAME_ST_SELECT, State);
        Assert.Equal(0, Store.GetLevelStar(11));
    }

    [Fact]
    public void UnlockWaitsForTheStoreWhichAnswersUnpaidAndCloseHidesTheTip()
    {
        UnlockTip();
        Tap<UnlockTipUI>("OnUnlockBtnClick");
        Assert.True(Shown("WaitUI"));
        Engine.Frames(0.5f);
        // Half a second later the store has answered without payment, so the tip is back and level
        // 11 stays locked.
        Assert.Equal(new[] { "SelectUI", "UnlockTipUI" }, ShownScreens());
        Assert.True(Store.IsLockedLevel(11));
        Tap<UnlockTipUI>("OnCloseBtnClick");
        Assert.Equal(new[] { "SelectUI" }, ShownScreens());
    }

    [Fact]
    public void NoRewardVideoShowsATipThatCloses()
    {
        Game.Start();
        SDKManager.Instance.M2U_RewardNotReady();
        Assert.Equal("No useful video, please try again later", Screen<TipUI>().tipText.text);
        Tap<TipUI>("OnCloseBtnClick");
        Assert.False(Shown("TipUI"));
    }
}
