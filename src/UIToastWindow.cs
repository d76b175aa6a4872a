using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using NLib;

/// <summary>
/// closeDelay is the seconds the toast stays before it closes itself; closeCallback runs after the
/// close.
/// </summary>
public class UIToastWindowCreateData : UIGameWindowCreateData {
	public string desc;
	public float closeDelay;
}

// 토스트 팝업
public class UIToastWindow : UIGameWindow {

	[SerializeField] protected Text m_textDesc;

	private System.Action m_closeCallback;

	void Awake() {
		Console.assert( m_textDesc != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		var data = createData as UIToastWindowCreateData;

		m_closeCallback = data.closeCallback;
		m_textDesc.setText( data.desc );

		StartCoroutine( coClose( data.closeDelay ) );
	}

	private IEnumerator coClose( float delay ) {
		yield return new WaitForSecondsRealtime( delay );
		onClose();
	}

	/// <summary>
	/// A touch on the block closes the toast early, and the callback still runs.
	/// </summary>
	public override void onClose() {
		onClose( m_closeCallback );
	}
}
