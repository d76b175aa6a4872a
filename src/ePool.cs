/// <summary>
/// Resources paths of the pooled prefabs.
/// </summary>
public class ePool
{
    /// <summary>
    /// Each value is a path relative to a Resources folder, written without a file extension as
    /// Resources.Load expects.
    /// </summary>
    public const string ExclamationEffect = "Effect/ExclamationEffect";
    public const string QuestionEffect = "Effect/QuestionEffect";
    public const string DisappearEffect = "Effect/DisappearEffect";
    /// <summary>
    /// The path points at the UICommonEffect prefab, so renaming that prefab means changing this
    /// string, not the constant.
    /// </summary>
    public const string TapEffect = "UI/Effect/UICommonEffect";
    public const string UITriggerTextEffect = "UI/Effect/UITriggerTextEffect";
    public const string UITriggerDontMoveTextEffect = "UI/Effect/UITriggerDontMoveTextEffect";
    public const string UIChestGainItem = "UI/Effect/UIChestGainItem";
}
