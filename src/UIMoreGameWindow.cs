/*
 * Opens a cross promotion window. After base setup it forwards each log from the
 * UILandScapeController to FirebaseAnalytics as an EventCrossApp event, then asks the controller
 * to request app data.
 */
using UnityEngine;
using UnityEngine.UI;
using NLib;
using CrossApp;
using CrossApp.UGUI;

public class UIMoreGameWindow : UIGameWindow {

	[SerializeField] private UILandScapeController m_uiLandScapeController;

	void Awake() {
		Console.assert( m_uiLandScapeController != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		// The log handler is set before RequestAppData so logs raised by that request are
		// captured.
		m_uiLandScapeController.onLog = ( Log type, string desc ) => {
			FirebaseAnalytics.logEvent( "EventCrossApp", type.ToString(), desc );
		};

		m_uiLandScapeController.RequestAppData();
	}
}
