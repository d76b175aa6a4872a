/// <summary>
/// Holds the resource path of each UI window prefab as string constants. Every path has the same
/// shape, UI/Window/Name/Name, with the prefab in a folder of its own name, and a new window's
/// constant should follow that shape. The class holds only constants, and nothing here creates an
/// instance or loads a path.
/// </summary>
public class eWindow
{
    public const string MessageWindow = "UI/Window/UIMessageWindow/UIMessageWindow";
    public const string ImageMessageWindow = "UI/Window/UIImageMessageWindow/UIImageMessageWindow";
    public const string CarryWindow = "UI/Window/UICarryWindow/UICarryWindow";
    public const string FailedWindow = "UI/Window/UIFailedWindow/UIFailedWindow";
    public const string SuccessWindow = "UI/Window/UISuccessWindow/UISuccessWindow";
    public const string ChestInfoWindow = "UI/Window/UIChestInfoWindow/UIChestInfoWindow";
    public const string BoxMenuWindow = "UI/Window/UIBoxMenuWindow/UIBoxMenuWindow";
    public const string BookWindow = "UI/Window/UIBookWindow/UIBookWindow";
    public const string OptionWindow = "UI/Window/UIOptionWindow/UIOptionWindow";
    public const string FishInfoWindow = "UI/Window/UIFishInfoWindow/UIFishInfoWindow";
    public const string SendAquariumWindow = "UI/Window/UISendAquariumWindow/UISendAquariumWindow";
    public const string ShopWindow = "UI/Window/UIShopWindow/UIShopWindow";
    public const string MapWindow = "UI/Window/UIMapWindow/UIMapWindow";
    public const string PauseWindow = "UI/Window/UIPauseWindow/UIPauseWindow";
    public const string ToastWindow = "UI/Window/UIToastWindow/UIToastWindow";
    public const string GoldToastWindow = "UI/Window/UIGoldToastWindow/UIGoldToastWindow";
    public const string ImageToastWindow = "UI/Window/UIImageToastWindow/UIImageToastWindow";
    public const string PackageToastWindow = "UI/Window/UIPackageToastWindow/UIPackageToastWindow";
    public const string SellWindow = "UI/Window/UISellWindow/UISellWindow";
    public const string BuyWindow = "UI/Window/UIBuyWindow/UIBuyWindow";
    public const string ReviewWindow = "UI/Window/UIReviewWindow/UIReviewWindow";
    public const string UpdateMessageWindow = "UI/Window/UIUpdateMessageWindow/UIUpdateMessageWindow";
    public const string DailyReserveWindow = "UI/Window/UIDailyReserveWindow/UIDailyReserveWindow";
    public const string NotEnoughGoldWindow = "UI/Window/UINotEnoughGoldWindow/UINotEnoughGoldWindow";
    public const string UpgradeWindow = "UI/Window/UIUpgradeWindow/UIUpgradeWindow";
    public const string BaitTipWindow = "UI/Window/UIBaitTipWindow/UIBaitTipWindow";
    public const string ChestOpenWindow = "UI/Window/UIChestOpenWindow/UIChestOpenWindow";
    public const string ObserveMapWindow = "UI/Window/UIObserveMapWindow/UIObserveMapWindow";
    public const string AquariumTipWindow = "UI/Window/UIAquariumTipWindow/UIAquariumTipWindow";
    public const string MoreGameWindow = "UI/Window/UIMoreGameWindow/UIMoreGameWindow";
    public const string ObserveSummonWindow = "UI/Window/UIObserveSummonWindow/UIObserveSummonWindow";
    public const string ContinuousLoginBaitWindow = "UI/Window/UIContinuousLoginBaitWindow/UIContinuousLoginBaitWindow";
}
