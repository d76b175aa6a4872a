/*
 * Shop entry sold through an in-app purchase. On initialize it looks up the linked in-app product
 * and shows the store's localized price text. On click it starts a purchase whose success callback
 * vibrates lightly and grants the reward. Granting depends on the reward type: gold adds the row's
 * max count, no-ads switches ads off, and a package walks its contents applying each no-ads or
 * gold item. After no-ads or package rewards, the parent group and the aquarium safe widget are
 * refreshed.
 */
using NLib;
using Newtonsoft.Json;
using UnityEngine.UI;
using UnityEngine;

public class UIShopInAppLayoutGroupItem : UIShopLayoutGroupItem
{
    // ================================================================
    // member variable
    // ================================================================
    [SerializeField]
    private Text m_textInAppPrice;
    // ================================================================
    // system method
    // ================================================================
    private void Awake()
    {
        Console.assert(m_textInAppPrice != null);
    }

    public override void initialize(UILayoutGroupItemCreateData createData)
    {
        base.initialize(createData);

        // Only InApp-priced rows get a price label; for other price types the text is left as it
        // is.
        if (m_shopRow.priceType == ePriceType.InApp)
        {
            var InAppRow = GameTableManager.instance.getRow<InAppRow>((int)eTable.InApp, m_shopRow.inAppId);

            string soreId, purchaseId;
            // The second out value is what the price label shows; the first is unused here.
            InAppManager.instance.getLocalizedInfo(InAppRow.productId, out soreId, out purchaseId);
            m_textInAppPrice.setText(purchaseId);
        }
    }

    public override void onClick()
    {
        base.onClick();

        var InAppRow = GameTableManager.instance.getRow<InAppRow>((int)eTable.InApp, m_shopRow.inAppId);
        // acquire runs only from the purchase success callback, so nothing is granted if that
        // callback never fires.
        InAppManager.instance.purchase(InAppRow.productId, () =>
        {
            VibrationManager.triggerLightImpact();
            acquire();
        });
    }

    private void acquire()
    {
        var rewardRow = GameTableManager.instance.getRow<RewardRow>((int)eTable.Reward, m_shopRow.rewardId);

        if (rewardRow.rewardType == eRewardType.Gold)
        {
            // Purchased gold uses maxCount as a fixed amount, without the min/max roll used by ad
            // rewards.
            User.instance.userCurrency.increaseGold(rewardRow.maxCount);
            GameUIManager.instance.openGoldToastWindow(StringHelper.get(eString.MsgAcquire, StringHelper.get(eString.Gold)), rewardRow.maxCount);
        }
        else if (rewardRow.rewardType == eRewardType.NoAds)
        {
            GameAdsManager.instance.noAds();
            GameUIManager.instance.openToastWindow(StringHelper.get(eString.MsgAcquire, StringHelper.get(eString.NoAds)));
			m_parent.refresh();

            AquariumScene aquariumScene;
            if (GameSceneManager.instance.tryGetCurrentScene<AquariumScene>(eScene.Aquarium, out aquariumScene))
            {
                aquariumScene.getUI<UIAquariumScene>().uiAquariumTop.uiAquariumSafe.refresh();
            }
        }
        else if (rewardRow.rewardType == eRewardType.Package)
        {
            RewardTable rewardTable = GameTableManager.instance.getTable<RewardTable>((int)eTable.Reward);
            RewardPackageRow rewardPackageRow = GameTableManager.instance.getRow<RewardPackageRow>((int)eTable.RewardPackage, rewardRow.rewardPackageId);
			foreach (var reward in rewardPackageRow.getPackageEnumerator())
            {
                // Package entries are reward ids resolved against the reward table. Reward types
                // other than NoAds and Gold are skipped here.
                var row = rewardTable.getRow<RewardRow>(reward.rewardItemId);

                if (row.rewardType == eRewardType.NoAds)
                {
                    GameAdsManager.instance.noAds();
                }
                else if (row.rewardType == eRewardType.Gold)
                {
                    User.instance.userCurrency.increaseGold(row.maxCount);
                }
            }            

            m_parent.refresh();

            AquariumScene aquariumScene;
            if (GameSceneManager.instance.tryGetCurrentScene<AquariumScene>(eScene.Aquarium, out aquariumScene))
            {
                aquariumScene.getUI<UIAquariumScene>().uiAquariumTop.uiAquariumSafe.refresh();
            }

			GameUIManager.instance.openPackageToastWindow(rewardRow.rewardPackageId);
        }
    }
}
