/*
 * Message window that also shows an icon: after the base message window sets text and buttons, it
 * loads the sprite named in the create data through ResourceManager.
 */
using UnityEngine;
using UnityEngine.UI;
using NLib;

public class UIImageMessageWindowCreateData : UIMessageWindowCreateData {
	public string spriteName;

}

public class UIImageMessageWindow : UIMessageWindow {

	[SerializeField] private Image m_imgIcon;

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		var data = createData as UIImageMessageWindowCreateData;
		m_imgIcon.sprite = ResourceManager.i.getSprite( data.spriteName );
	}
}
