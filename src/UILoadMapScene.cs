using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using NLib;

/// <summary>
/// Load Map Scene
/// </summary>
public class UILoadMapScene : UIScene
{
    #region UIScene
    /// <summary>
    /// 초기화
    /// </summary>
    public override void initialize()
    {
        // No extra setup beyond the base scene.
        base.initialize();
    }
    #endregion
}
