/*
 * Shows a small map icon. initialize looks up the map row by the payload's table id and sets the
 * image to that row's mini icon sprite. refresh is not overridden, so the icon stays as set until
 * initialize runs again.
 */
using NLib;
using System;
using UnityEngine;
using UnityEngine.UI;
using Console = NLib.Console;

public class UIMapMiniLayoutGroupItemCreateData : UILayoutGroupItemCreateData
{
    public int mapTableId;
}


public class UIMapMiniLayoutGroupItem : UILayoutGroupItem
{
    [SerializeField] private Image m_imgMapMiniIcon = null;

    private void Awake()
    {
        Console.assert(m_imgMapMiniIcon != null);
    }

    public override void initialize(UILayoutGroupItemCreateData createData)
    {
        base.initialize(createData);

        var myCreateData = createData as UIMapMiniLayoutGroupItemCreateData;
        var mapRow = NonMonoSingleton<GameTableManager>.instance.getRow<MapRow>((int)eTable.Map, myCreateData.mapTableId);

        m_imgMapMiniIcon.sprite = MonoSingleton<ResourceManager>.instance.getSprite(mapRow.iconMiniName);
    }
};
