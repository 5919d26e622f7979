/*
 * Checks a few public helpers directly: one frame of a scene component's output, the TimeUtils
 * conversions, and the item manager's node pool, which keeps its live nodes at the front of its
 * element list.
 */
using PRILARIX;
using UnityEngine;

public class PublicCallTests
{
    [Fact]
    public void TestComponentLogsALevelAsJsonAndReadsConfigTestBack()
    {
        Game.Start(seconds: 0);
        new GameObject("test").AddComponent<test>();
        // One frame is enough for the component to write both the JSON line and the config lines
        // into Game.Out.
        Engine.Frame();
        Assert.Contains("{\"posX\":100,\"posY\":300,\"data\":[3,3,3,3,3]}\n", Game.Out);
        Assert.Contains("XX : 1\nXX : 2\nXX : 3\nNull\n", Game.Out);
    }

    [Fact]
    public void TimeUtilsRoundTripsToTheSecondAndComparesDaysOnly()
    {
        DateTime now = new DateTime(2026, 12, 13, 10, 20, 30, 400);
        // The long form keeps whole seconds only, so the 400 ms are lost on the way back.
        Assert.Equal(now.AddMilliseconds(-400), TimeUtils.ConvertLongToDateTime(TimeUtils.ConvertDateTimeToLong(now)));
        Assert.True(TimeUtils.IsSameDay(new DateTime(2026, 12, 13, 0, 0, 1), new DateTime(2026, 12, 13, 23, 59, 59)));
        Assert.False(TimeUtils.IsSameDay(new DateTime(2026, 12, 13, 23, 59, 59), new DateTime(2026, 12, 14, 0, 0, 1)));
    }

    [Fact]
    public void PoolKeepsNodesInUsePackedAndReusesThemAfterClear()
    {
        Game.Start();
        Pool pool = ItemManager.Instance.itemLifePool;
        Node a = pool.Create(), b = pool.Create(), c = pool.Create();
        b.Destroy();
        Assert.Equal(2, pool.Count());
        // Destroying b moved it behind the live nodes, and the indexes were renumbered 0, 1, 2 to
        // match the new order.
        Assert.Equal(new[] { a, c, b }, pool.GetElements());
        Assert.Equal(new[] { 0, 1, 2 }, pool.GetElements().Select(n => n.index));
        Assert.False(b.gameObject.activeSelf);

        pool.Clear();
        Assert.Equal(0, pool.Count());
        Assert.False(a.gameObject.activeSelf || c.gameObject.activeSelf);
        // Clear deactivates nodes without removing them, so the next Create returns the first
        // stored node and the list stays at three.
        Assert.Same(a, pool.Create());
        Assert.Equal(3, pool.GetElements().Count);
    }
}
