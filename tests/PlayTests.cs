/*
 * Plays the game end to end through the Game helpers in tests/Game.cs, such as Start, Play,
 * Launch, Miss and Until. Each test first calls Game.Start, which unloads the last scene, clears
 * the singletons and loads a fresh scene. It then drives the game with button taps, pointer input
 * and whole frames from the stub Engine. It checks the shown screens, the game state, the pool
 * counts, the lives and stars, and the lines the game wrote to Out. The tests share static engine
 * and singleton state, so they depend on the assembly setting that turns off parallel test runs.
 */
using System.Reflection;
using PRILARIX;
using UnityEngine;
using static Game;

public class PlayTests
{
    [Fact]
    public void BallsBreakBricksAndTheLastBringsSuccessWithStarsForLivesLeft()
    {
        Game.Start();
        Play();
        Assert.Equal(new[] { "GameUI" }, ShownScreens());
        Launch(360);
        Assert.Equal(1, BallManager.Instance.ballPool.Count());
        Until(() => BrickManager.Instance.brickPool.Count() == 9, 3);
        Assert.Contains("sound: hit", Out);

        // Until fails the test if the round is not over within 40 s, which is 2400 frames.
        Until(() => Manager.IsOver, 40);
        Assert.Contains("sound: prop", Out);
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("android: showAdChaping", Out);
        // Frames(1.05f) runs round(1.05 × 60) = 63 frames, just past the one-second wait after the
        // round ends. Only after that wait do the success screen and the ad line appear.
        Engine.Frames(1.05f);
        Assert.Equal(Game_State.GAME_ST_SUCCESS, State);
        Assert.Equal(new[] { "SuccessUI" }, ShownScreens());
        // The stars saved for level 1 must equal the lives left when the round ended.
        Assert.Equal(Store.CurLife, Store.GetLevelStar(1));
        Assert.Contains("sound: success", Out);
        Assert.Contains("android: showAdChaping", Out);
        Assert.Equal(0, BrickManager.Instance.wallPool.Count() + BallManager.Instance.ballPool.Count());
    }

    [Fact]
    public void OverWaitsASecondOfUnscaledTimeWhileTheGameIsFrozen()
    {
        Game.Start();
        Play();
        Manager.OnOver(false);
        Assert.Equal(0, Time.timeScale);
        // This runs 54 frames. With timeScale 0 the stub's Time.time stands still, so only a wait
        // counted in unscaledDeltaTime can end. Here 0.9 s falls short of the wait, and 12 more
        // frames, 1.1 s in all, pass it.
        Engine.Frames(0.9f);
        Assert.Equal(Game_State.GAME_ST_PLAYING, State);
        Engine.Frames(0.2f);
        Assert.Equal(Game_State.GAME_ST_FAILED, State);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("android: showAdChaping", Out);
    }

    [Fact]
    public void EachMissCostsALifeAndTheThirdBringsTheFailScreen()
    {
        Game.Start();
        Play();
        // Miss launches at x 60, away from the bricks, then holds the pointer at 660 so the beat
        // leaves the ball. It waits up to 5 s for a life to go.
        Miss();
        Assert.Equal(2, Store.CurLife);
        Assert.False(Shown("lifeImg03"));
        Miss();
        Miss();
        Assert.Equal(0, Store.CurLife);
        Engine.Frames(1.05f);
        Assert.Equal(new[] { "FailUI" }, ShownScreens());
        Assert.Contains("sound: fail", Out);
        Assert.Equal(0, Store.GetLevelStar(1));

        Tap<FailUI>("OnRestartBtnClick");
        Assert.Equal(new[] { "GameUI" }, ShownScreens());
        Assert.Equal(3, Store.CurLife);
        Assert.Equal(10, BrickManager.Instance.brickPool.Count());
        // Ends the round at once as a failure, which reaches FailUI after the same 63-frame wait
        // without three more misses.
        Manager.OnOver(false);
        Engine.Frames(1.05f);
        Tap<FailUI>("OnSelectBtnClick");
        Assert.Equal(new[] { "SelectUI" }, ShownScreens());
    }

    static void Catch(Item_Type type)
    {
        // Puts the item 40 units above the beat and gives it 18 frames (0.3 s) to be caught.
        ItemManager.Instance.BornItem(type, BallManager.Instance.beat.position + new Vector3(0, 40, 0));
        Engine.Frames(0.3f);
    }

    [Fact]
    public void CaughtItemsShootSplitOrAddALifeUpToFive()
    {
        Game.Start();
        Play();
        Launch(360);
        Clear();
        Catch(Item_Type.ITEM_TP_SHOOT);
        Assert.Contains("sound: prop", Out);
        Assert.Equal(4, BallManager.Instance.ballPool.Count());
        // Skips the ball launched first and turns each new ball's velocity into whole degrees with
        // Atan2. The angles are checked in pool order.
        var angles = BallManager.Instance.ballPool.GetElements().Skip(1).Take(3)
            .Select(b => (int)System.Math.Round(System.Math.Atan2(b.GetVelocityY(), b.GetVelocityX()) * 180 / System.Math.PI));
        Assert.Equal(new[] { 105, 45, 75 }, angles);

        Catch(Item_Type.ITEM_TP_SPLIT);
        // The split takes the four balls to 16.
        Assert.Equal(16, BallManager.Instance.ballPool.Count());

        Catch(Item_Type.ITEM_TP_LIFE);
        Catch(Item_Type.ITEM_TP_LIFE);
        Catch(Item_Type.ITEM_TP_LIFE);
        // Three life items on top of three lives still leave five, so the count stops at five.
        Assert.Equal(5, Store.CurLife);
        Assert.True(Shown("lifeImg05"));

        // An item born at (300, -300), far from the beat, must be gone from its pool one second
        // (60 frames) later.
        ItemManager.Instance.BornItem(Item_Type.ITEM_TP_SHOOT, new Vector3(300, -300, 0));
        Engine.Frames(1);
        Assert.Equal(0, ItemManager.Instance.itemBallShootPool.Count());
    }

    [Fact]
    public void EveryFifthBrokenBrickDropsAnItem()
    {
        Game.Start();
        Play();
        ItemManager items = ItemManager.Instance;
        Func<int> falling = () => items.itemBallShootPool.Count() + items.itemBallSplitPool.Count() + items.itemLifePool.Count();
        // Sets the counter to 3: the next broken brick drops nothing, the one after drops an item
        // and resets the counter to 0.
        items.noItemCounter = 3;
        // Calls the brick's collision handler directly with a null Collision2D, so no ball is
        // needed.
        BrickManager.Instance.brickPool.Element(0).SendMessage("OnCollisionEnter2D", null);
        Assert.Equal(0, falling());
        BrickManager.Instance.brickPool.Element(0).SendMessage("OnCollisionEnter2D", null);
        Assert.Equal(1, falling());
        Assert.Equal(0, items.noItemCounter);
    }

    [Fact]
    public void PauseAndResumeKeepTheLivesAndPauseCanLeaveForSelect()
    {
        Game.Start();
        Play();
        Miss();
        Tap<GameUI>("OnPauseBtnClick");
        Assert.Equal(new[] { "GameUI", "PauseUI" }, ShownScreens());
        Assert.Equal(0, Time.timeScale);
        Tap<PauseUI>("OnResumeBtnClick");
        Assert.Equal(new[] { "GameUI" }, ShownScreens());
        Assert.Equal(Game_State.GAME_ST_PLAYING, State);
        Assert.Equal(2, Store.CurLife);

        Launch(360);
        Tap<GameUI>("OnPauseBtnClick");
        Tap<PauseUI>("OnSelectBtnClick");
        Assert.Equal(new[] { "SelectUI" }, ShownScreens());
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, BallManager.Instance.ballPool.Count());
        Assert.Equal(10, BrickManager.Instance.brickPool.Count());
    }

    [Fact]
    public void APoolHandsOutNodesBeforeItsStartHasRunAndKeepsThemAfter()
    {
        Game.Start();
        // The private reference field is copied from the ball pool, so the new pool can create
        // nodes before its own Start has run.
        FieldInfo reference = typeof(Pool).GetField("reference", BindingFlags.Instance | BindingFlags.NonPublic);
        Pool pool = new GameObject("early").AddComponent<Pool>();
        reference.SetValue(pool, reference.GetValue(BallManager.Instance.ballPool));
        Node first = pool.Create();
        Engine.Frame();
        // After one frame, Start has run. A second Create must give a new node while keeping the
        // first, which makes two.
        Assert.NotSame(first, pool.Create());
        Assert.Equal(2, pool.Count());
    }
}
