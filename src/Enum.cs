/// <summary>
/// 运动规则
/// </summary>
public enum GameMode
{
    /// <summary>
    /// Implicit values run from Run = 0 to AttackEndless = 3, so a default GameMode field is Run.
    /// </summary>
    Run,                              //跑酷
    RunAttack,                     //跑酷旋风斩
    Attack,                        //战斗
    AttackEndless,                 //战斗无尽模式
};

/// <summary>
/// 章节模式
/// </summary>
public enum ChapterMode
{
    /// <summary>
    /// Shares the member name AttackEndless with GameMode, but the two enums are separate types and
    /// need a cast to convert between them.
    /// </summary>
    Main,                          //主线
    AttackEndless,                 //战斗无尽模式
    InfiniteFight,                 //无限挑战
    CoinGain,                      //金币收集
};

public enum BagsType
{
    HeroBag,                       //主角背包
    GreenBag,                      //仇人背包
    SalesBag,                      //商城仓库
};
public enum AutoDestroyMode
{
    None,
    RecycleOrDestroy,            //回收或销毁
    Hide,                        //隐藏
};

public enum achieveType
{
    Coin,
    Diamond,
    Shield,
    Player,
    Wing,
    Pet,
    PetFood,
    Feather,
    Skill4,
}

public enum IsDownload
{
    /// <summary>
    /// success is 0, so a field of this type starts as success until it is assigned.
    /// </summary>
    success,
    fail,
    unDownload
}

public enum GiftPushPageId
{
    None,
    Main,
    RoleSelect,
    ChapterSelect,
    Revive,
    Discount
}

/// <summary>
/// 二次确认的类型
/// </summary>
public enum secondSureType
{
    Gold,
    Diamond,
    Shield
}

public enum LogUiPos
{
    /// <summary>
    /// Values are explicit, and WingUp = 4 is declared after SelectCapter = 5; no member is 0, so a
    /// default LogUiPos matches no name.
    /// </summary>
    Start = 1,
    SelectRole = 2,
    WeaponUp = 3,
    SelectCapter = 5,
    WingUp = 4,
    gamePause = 6,
    Dead = 7,
    GamePanel = 8,
    Pet = 9,
    VipHonour = 10,
    Shop = 11,
    Player1Pack = 12,
    Win = 13,
    Player1Shop = 14,
    Player2Pack = 15,
    Player2Shop = 16,
    PetPack = 17,

}

public enum VideoPosEnum
{
    /// <summary>
    /// NULL is 0, twelve members take -1 to -12, and nine take 1 to 9; VideoPlayManager.PlayVideo
    /// receives the position as a plain int.
    /// </summary>
    NULL = 0,
    选人界面 = -1,
    选装备界面 = -2,
    选关界面 = -3,
    胜利界面 = -4,
    主界面 = -5,
    超级觉醒界面 = -6,
    人物升级界面 = -7,
    商城界面 = -8,
    礼包界面 = -9,
    宠物界面 = -10,
    宠物礼包界面 = -11,
    武器升级界面 = -12,
    失败界面 = 1,
    选人插屏 = 2,
    选装备插屏 = 3,
    选关插屏 = 4,
    胜利插屏 = 5,
    商城插屏 = 6,
    礼包插屏 = 7,
    宠物插屏 = 8,
    武器升级插屏 = 9,
}

public enum ActivityUiPos
{
    slectRole = 1,   //选择人物界面
    wingUp = 2,      //翅膀升级界面
    selectCapter=3,  //选择关卡界面
}

public enum EquipType
{
    Weapon,//武器
    Wing,//翅膀
    Pet,//宠物
}

public enum trapType
{
    groundTrap,      //地刺组件组
    elevlatorU,      //上行升降梯
    elevatorD,       //下行升降梯
    door,            //开合门
}

/// <summary>
/// 游戏渠道类型
/// </summary>
public enum ChannelType
{
    General = 0,
    /// <summary>
    /// The leading underscore is needed because a C# identifier cannot start with a digit.
    /// </summary>
    _360 = 1,
    BaiDu = 2,
    XiaoMi = 3,
    UUC = 4,
    AnZhi = 5,
}
