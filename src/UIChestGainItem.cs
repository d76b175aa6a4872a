/*
 * Pooled item that shows the closed-chest sprite of the ChestRow looked up by the given id.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChestGainItem : GameBasePool
{
    [SerializeField] private Image m_imgIcon;

    public void initialize(int chestId)
    {
        var row = NLib.NonMonoSingleton<GameTableManager>.instance.getRow<ChestRow>((int)eTable.Chest, chestId);
        m_imgIcon.sprite = ResourceManager.instance.getSprite(row.closeSpriteName);
    }
}
