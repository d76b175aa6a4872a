using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using NLib;

/// <summary>
/// 데이터를 미리 불러들이는 UI 씬
/// </summary>
public class UILoadDataScene : UIScene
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
