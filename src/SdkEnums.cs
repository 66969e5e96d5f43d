/// <summary>
/// Enumerations with explicit numbers for ad results, gender, a platform list, TalkingData auth
/// steps, UniWebView toolbar and transition edges, and Vungle ad options; the fixed values keep
/// each number stable.
/// </summary>
public enum ADResult
{
    CLICK = 0,
    HIDE = 1,
    STARTSHOW = 2,
    ENDSHOW = 3,
    NOAD = 4,
    REWARD = 5,
    NOREWARD = 6,
    STARTAUDIO = 7,
    ENDAUDIO = 8,
    SHOW = 9,
}

public enum Gender
{
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2,
}

public enum Platform
{
    SINA = 0,
    WEIXIN = 1,
    WEIXIN_CIRCLE = 2,
    QQ = 3,
    QZONE = 4,
}

public enum TalkingDataAuthCodeType
{
    smsAuth = 0,
    voiceCallAuth = 1,
}

public enum TalkingDataEAuthType
{
    TDEAuthTypeApplyCode = 0,
    TDEAuthTypeChecker = 1,
    TDEAuthTypePhoneMatch = 2,
    TDEAuthTypeBind = 3,
    TDEAuthTypeUnBind = 4,
}

public enum UniWebViewToolbarPosition
{
    Top = 0,
    Bottom = 1,
}

public enum UniWebViewTransitionEdge
{
    None = 0,
    Top = 1,
    Left = 2,
    Bottom = 3,
    Right = 4,
}

public enum VungleAdOrientation
{
    AutoRotate = 0,
    MatchVideo = 1,
}

public enum VungleGender
{
    /// <summary>
    /// Vungle's gender counts Male from 0 and uses -1 for None, unlike the two other Gender enums.
    /// </summary>
    None = -1,
    Male = 0,
    Female = 1,
}
