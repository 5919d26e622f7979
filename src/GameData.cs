/// <summary>
/// State names paired in UIManager.OnGameStateChanged; each handled pair decides which screens to
/// show.
/// </summary>
public enum Game_State
{
    /// <summary>
    /// 菜单
    /// </summary>
    GAME_ST_MENU,
    /// <summary>
    /// 选关卡
    /// </summary>
    GAME_ST_SELECT,
    /// <summary>
    /// 游戏进行中
    /// </summary>
    GAME_ST_PLAYING,
    /// <summary>
    /// 暂停
    /// </summary>
    GAME_ST_PAUSE,
    /// <summary>
    /// 成功通关
    /// </summary>
    GAME_ST_SUCCESS,
    /// <summary>
    /// 失败
    /// </summary>
    GAME_ST_FAILED
}

/// <summary>
/// Values are set by hand from 1, so there is no item type with value 0.
/// </summary>
public enum Item_Type
{
    /// <summary>
    /// ball light
    /// </summary>
    ITEM_TP_SHOOT = 1,
    /// <summary>
    /// 分裂
    /// </summary>
    ITEM_TP_SPLIT = 2,
    /// <summary>
    /// 生命值
    /// </summary>
    ITEM_TP_LIFE = 3
}
