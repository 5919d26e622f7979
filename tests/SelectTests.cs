/*
 * Checks level selection: how the select buttons move the current level, what the select screen
 * shows for stars, locks and bricks, and how level and colour files are parsed. Select taps one
 * button and asserts the level it lands on.
 */
using UnityEngine;
using PRILARIX;
using static Game;

public class SelectTests
{
    static void Select(string button, int level)
    {
        Tap<SelectUI>(button);
        Assert.Equal(level, Store.CurSelectLevel);
    }

    [Fact]
    public void NextAndLastWrapWhileTenStepsStopAtTheEnds()
    {
        Game.Start();
        Tap<StartUI>("OnStartBtnClick");
        // Last and Next wrap between 1 and 12. End and First move ten levels but stop at 12 and 1:
        // 1 to 11 to 12, then 12 to 2 to 1.
        Select("OnLastBtnClick", 12);
        Select("OnNextBtnClick", 1);
        Select("OnEndBtnClick", 11);
        Select("OnEndBtnClick", 12);
        Select("OnFirstBtnClick", 2);
        Assert.Equal("02", Screen<SelectUI>().levelLabel.text);
        Assert.Equal(6, BrickManager.Instance.brickPool.Count());
        Select("OnFirstBtnClick", 1);
    }

    [Fact]
    public void SelectShowsOneStarImageTheLockAndTheLevelsBricksInColour()
    {
        Game.Start();
        Store.AddLevelData(1, 3);
        Tap<StartUI>("OnStartBtnClick");
        // Only the image matching the level's three stars is shown, not one image per star.
        Assert.Equal(new[] { "starImg03" }, new[] { "starImg01", "starImg02", "starImg03", "starImg04", "starImg05" }.Where(Shown));
        Assert.False(Shown("lockImg"));

        BrickManager bricks = BrickManager.Instance;
        Assert.Equal(10, bricks.brickPool.Count());
        Assert.Equal(1, bricks.wallPool.Count());
        Node top = bricks.brickPool.Element(0);
        Assert.Equal(new Vector2(0, 150), top.GetPosition());
        Assert.Equal(new Color(70 / 255f, 130 / 255f, 230 / 255f), top.GetColor());
        Assert.Equal(new Color(128 / 255f, 128 / 255f, 128 / 255f), bricks.wallPool.Element(0).GetColor());

        // Levels 11 and 12 show the lock and level 10 does not.
        Select("OnLastBtnClick", 12);
        Assert.True(Shown("lockImg"));
        Select("OnLastBtnClick", 11);
        Assert.True(Shown("lockImg"));
        Select("OnLastBtnClick", 10);
        Assert.False(Shown("lockImg"));
    }

    [Fact]
    public void LevelFilesParseIntoTheGridAndBlankNamesTakeNoNumber()
    {
        Game.Start();
        LevelInfo first = LevelManager.GetInstance().LevelDic[1];
        // The first index is the row, as the count below walks rows 0 to 50 at column 23.
        Assert.Equal(2, first.levelData[24, 23]);
        Assert.Equal(5, first.levelData[15, 23]);
        Assert.Equal(64, first.levelData[10, 10]);
        Assert.Equal(0, first.levelData[14, 23]);

        Game.Start(seconds: 0);
        // The blank name is skipped without using up a number, so level3 is stored as level 2 and
        // only two levels exist.
        LevelFileManager.GetInstance().LoadComplete(new LoadItem { resAsset = new TextAsset("{\"files\":[\"level2\",\"\",\"level3\"]}") });
        Assert.Equal(2, LevelManager.GetInstance().TotalLevel);
        Assert.Equal(7, Enumerable.Range(0, 51).Count(row => LevelManager.GetInstance().LevelDic[2].levelData[row, 23] != 0));
    }

    [Fact]
    public void ColoursOtherThanRgbTriplesAreSkippedAndUnknownIndexesAreBlack()
    {
        ColorManager colors = new ColorManager();
        // The two-component colour is dropped, so index 1 reads as black, just like the unknown
        // index 3. A component of 255 maps to 1.
        colors.LoadComplete(new LoadItem { resAsset = new TextAsset("{\"data\":[{\"index\":1,\"color\":[10,20]},{\"index\":2,\"color\":[255,0,0]}]}") });
        Assert.Equal(Color.black, colors.GetColor(1));
        Assert.Equal(new Color(1, 0, 0), colors.GetColor(2));
        Assert.Equal(Color.black, colors.GetColor(3));
    }
}
