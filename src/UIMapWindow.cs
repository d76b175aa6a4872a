/*
 * Map popup whose overrides only forward to UIGameWindow or are empty, so opening, closing and
 * disposal behave as in the base game window.
 */
using UnityEngine;
using UnityEngine.UI;
using NLib;

public class UIMapWindow : UIGameWindow {

	void Awake (){
	}

 	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );
	}

	public override void refresh() {
		
	}

	public override void onClose() {
		base.onClose();
	}

	override protected void Dispose( bool disposing ) {
		if( disposing ) {
			base.Dispose( disposing );
		}
	}
}
