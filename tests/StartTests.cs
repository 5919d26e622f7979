/*
 * Covers the start screen: loading before it appears, the sound toggle and its saved state, the
 * limit on overlapping sounds, going to level select and back, and the more-games red point.
 * Game.Start(first: false) restarts with the saved data kept, to check what persists.
 */
using UnityEngine;
using static Game;

public class StartTests
{
    [Fact]
    public void StartLoadsConfigsPreMakesBallsAndShowsTheStartScreenWithTheBanner()
    {
        Game.Start(seconds: 1f / 60);
        Tap<StartUI>("OnStartBtnClick");
        // A tap made right after start does not leave the menu.
        Assert.Equal(Game_State.GAME_ST_MENU, State);

        Engine.Frames(1);
        Assert.Equal(new[] { "StartUI" }, ShownScreens());
        Assert.Contains("android: loadBanner", Out);
        Assert.Contains("android: showBanner", Out);
        Assert.True(Shown("redPoint") && Shown("moreGameBtn") && Shown("removeAdsBtn"));
        // The balls are made ahead of time: 200 are stored, but none is in use.
        Assert.True(BallManager.Instance.IsPreCreateBallComplete);
        Assert.Equal(200, BallManager.Instance.ballPool.GetElements().Count);
        Assert.Equal(0, BallManager.Instance.ballPool.Count());
        Assert.Equal(12, LevelManager.GetInstance().TotalLevel);
    }

    [Fact]
    public void SoundButtonsSwapTheStateKeepItAndClickOnlyWhileOn()
    {
        Game.Start();
        Tap<StartUI>("OnSoundOnBtnClick");
        Assert.Contains("sound: btn", Out);
        Assert.True(Shown("soundOffBtn") && !Shown("soundOnBtn"));
        // The off state is saved under save_sound_state, so the restart below begins with sound
        // off.
        Assert.Equal(SoundManager.SOUND_OFF, PlayerPrefs.GetInt("save_sound_state", -1));

        Game.Start(first: false);
        Assert.False(SoundManager.Instance.IsSoundOn());
        Tap<StartUI>("OnSoundOffBtnClick");
        // While sound is off, the off button's tap logs nothing. The on button tap that follows
        // logs a click again.
        Assert.DoesNotContain("sound:", Out);
        Tap<StartUI>("OnSoundOnBtnClick");
        Assert.Contains("sound: btn", Out);
    }

    [Fact]
    public void ASoundPlaysAtMostTheMaximumAtOnce()
    {
        Game.Start();
        SoundManager sound = SoundManager.Instance;
        Clear();
        for (int i = 0; i < 4; i++) sound.PlaySound(sound.hitSound);
        // The fourth play is dropped. Volume is 1 over the number of copies then playing: 1, 0.5,
        // 0.33.
        Assert.Equal(new[] { "sound: hit 1", "sound: hit 0.5", "sound: hit 0.33333334" }, Out.Split('\n', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries));

        Engine.Frames(0.25f);
        Clear();
        sound.PlaySound(sound.hitSound);
        // After a quarter second the earlier hits no longer count, so the volume is back to 1.
        Assert.Equal("sound: hit 1", Out.Trim());
    }

    [Fact]
    public void StartScreenToLevelSelectAndHome()
    {
        Game.Start();
        Tap<StartUI>("OnStartBtnClick");
        Assert.Equal(new[] { "SelectUI" }, ShownScreens());
        Assert.Equal(Game_State.GAME_ST_SELECT, State);

        Tap<SelectUI>("OnHomeBtnClick");
        Assert.Equal(new[] { "StartUI" }, ShownScreens());
        Assert.Equal(Game_State.GAME_ST_MENU, State);
        Assert.Equal(0, BrickManager.Instance.brickPool.Count());
    }

    [Fact]
    public void MoreGamesRedPointShowsOnAFirstLaunchOnly()
    {
        Game.Start();
        Tap<StartUI>("OnMoreGameBtnClick");
        Assert.Contains("android: moreGame", Out);
        Assert.False(Shown("redPoint"));
        Assert.True(Shown("moreGameBtn"));

        Game.Start(first: false);
        Assert.False(Shown("redPoint"));
    }
}
