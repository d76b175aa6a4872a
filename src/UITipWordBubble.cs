using UnityEngine;
using NLib;

/// <summary>
/// The crew's tip bubble; UIPlayScene shows it with the fishing panels. A touch opens the bait tip:
/// the fish the current bait can catch.
/// </summary>
public class UITipWordBubble : MonoBehaviour
{
    #region Widget Event
    public void onClick()
    {
        UIBaitTipWindowCreateData createData = new UIBaitTipWindowCreateData();
        createData.sizeType = NonMonoSingleton<User>.instance.userStatus.eBaitSize;
        MonoSingleton<GameUIManager>.instance.openBaitTipWindow(createData);
    }
    #endregion // Widget Event
}
