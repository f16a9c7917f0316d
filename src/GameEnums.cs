/// <summary>
/// Lists the named values the game code uses for play state, task kinds, rewarded-ad purposes, skin
/// categories and interface language, each with an explicit integer that stays stable if it is
/// stored or compared.
/// </summary>
public enum GameTaskType
{
    None = 0,
    BuyPlane = 1,
    Count = 2,
    Super = 3,
    DoubleCount = 4,
    AddCount = 5,
    InTotal = 6,
}

public enum PlayAdaType
{
    ContinueGame = 0,
    SkinModelLookFree = 1,
    GetEscapeDoubleGold = 2,
    AdsEndEndGameSignInShow = 3,
    VideoAddGold = 4,
}

public enum PlayState
{
    None = 0,
    NewGame = 1,
    Game = 2,
    GameWait = 3,
    Over = 4,
    Ready = 5,
}

public enum SkinType
{
    SkinModel = 0,
    SkinFever = 1,
    SkinSceneBG = 2,
}

public enum TaskType
{
    None = 0,
    Count = 1,
    Score = 2,
    Gole = 3,
    SuperCount = 4,
}

public enum UseLanguage
{
    English = 0,
    Chinese = 1,
}
