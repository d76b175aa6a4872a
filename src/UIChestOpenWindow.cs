using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using NLib;

public class UIChestOpenWindowCreateData : UIGameWindowCreateData {
	public eChest chestType;
}

/// <summary>
/// Plays the chest opening, then closes itself and runs closeCallback; touch and Escape are blocked.
/// </summary>
public class UIChestOpenWindow : UIGameWindow {

	[SerializeField] private Image m_imgChest;
	[SerializeField] private GameObject m_objOpenEffect;

	void Awake() {
		Console.assert( m_imgChest != null );
		Console.assert( m_objOpenEffect != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		var data = createData as UIChestOpenWindowCreateData;

		var row = NonMonoSingleton<GameTableManager>.instance.getRow<ChestRow>( (int)eTable.Chest, (int)data.chestType );
		m_imgChest.sprite = MonoSingleton<ResourceManager>.instance.getSprite( row.closeSpriteName );
		m_objOpenEffect.SetActive( false );

		StartCoroutine( coOpen( data.closeCallback ) );
	}

	/// <summary>
	/// The chest stays shut for 0.5s, bursts open, and the window closes 1s later, in real time: a window below may have stopped the game's time.
	/// </summary>
	private IEnumerator coOpen( System.Action closeCallback ) {
		yield return new WaitForSecondsRealtime( 0.5f );
		m_objOpenEffect.SetActive( true );

		yield return new WaitForSecondsRealtime( 1.0f );
		onClose( closeCallback );
	}
}
