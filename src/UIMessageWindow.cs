/*
 * Generic message popup with four button layouts chosen by eType: close only, OK only, yes and no,
 * or no buttons with a self closing toast. initialize stores the three callbacks and the toast
 * duration, sets the text, applies the layout, and starts a timer coroutine for toasts. Each close
 * route passes its matching callback to UIGameWindow.onClose, so the callback runs after the fade
 * out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using NLib;

public class UIMessageWindowCreateData : UIGameWindowCreateData {
	public UIMessageWindow.eType messageType;
	public string desc;
	public System.Action yesCallback;
	public System.Action noCallback;
	/// <summary>
	/// Seconds before a Toast type window closes itself; ignored for the other types.
	/// </summary>
	public float closeToastDuration;
}

public class UIMessageWindow : UIGameWindow {
	public enum eType{
		None,
		Ok,
		YesNo,
		Toast,
	}
	
	[SerializeField] private Button m_btnClose;
	[SerializeField] private Button m_btnOk;
	[SerializeField] private Button m_btnYes;
	[SerializeField] private Button m_btnNo;
	[SerializeField] private Text	m_desc;

	private float m_closeToastDuration;

	private System.Action m_yesCallback;
	private System.Action m_noCallback;
	private System.Action m_closeCallback;

	void Awake() {
		Console.assert( m_btnClose != null );
		Console.assert( m_btnOk != null );
		Console.assert( m_btnYes != null );
		Console.assert( m_btnNo != null );
		Console.assert( m_desc != null );
	}

	public override void initialize( UIWindowCreateData createData ) {	
		base.initialize( createData );

		var data = createData as UIMessageWindowCreateData;

		m_yesCallback = data.yesCallback;
		m_noCallback = data.noCallback;
		m_closeCallback = data.closeCallback;
		m_closeToastDuration = data.closeToastDuration;
		
		m_desc.setText( data.desc );

		// A value outside the four cases leaves the buttons as they were.
		switch( data.messageType ) {
		case eType.None: 	initializeTypeNone(); break;
		case eType.Ok: 		initializeTypeOk(); break;
		case eType.YesNo: 	initializeTypeYesNo(); break;
		case eType.Toast: 	initializeTypeToast(); break;
		}

		// Only toasts start the timer; the other types stay open until a button or touch closes
		// them.
		if( data.messageType == eType.Toast ) {
			StartCoroutine( coCloseToast() );
		}
	}

	private void initializeTypeNone() {
		m_btnYes.gameObject.SetActive( false );
		m_btnNo.gameObject.SetActive( false );
		m_btnOk.gameObject.SetActive( false );
		m_btnClose.gameObject.SetActive( true );
	}
	private void initializeTypeOk() {
		m_btnYes.gameObject.SetActive( false );
		m_btnNo.gameObject.SetActive( false );
		m_btnOk.gameObject.SetActive( true );
		m_btnClose.gameObject.SetActive( false );
	}
	private void initializeTypeYesNo() {
		m_btnYes.gameObject.SetActive( true );
		m_btnNo.gameObject.SetActive( true );
		m_btnOk.gameObject.SetActive( false );
		m_btnClose.gameObject.SetActive( false );
	}
	private void initializeTypeToast() {
		m_btnYes.gameObject.SetActive( false );
		m_btnNo.gameObject.SetActive( false );
		m_btnOk.gameObject.SetActive( false );
		m_btnClose.gameObject.SetActive( false );
	}

	private IEnumerator coCloseToast() {
		// After the wait, the toast closes through onClose, so closeCallback runs just as for a
		// manual close.
		yield return new WaitForSeconds( m_closeToastDuration );
		onClose();
	}

	public void onClickYes() {
		onClose( m_yesCallback );
	}

	public void onClickNo() {
		onClose( m_noCallback  );
	}

	/// <summary>
	/// This override also catches the block touch close, since UIGameWindow registers this.onClose,
	/// so outside taps run m_closeCallback.
	/// </summary>
	public override void onClose() {
		onClose( m_closeCallback  );
	}
}
