/*
 * Start-scene UI type that adds no members to UIScene.
 */
using UnityEngine;
using NLib;
using UnityEngine.UI;

public class UIStartScene : UIScene
{

}
