/*
 * Toast that also shows an icon: after the base toast setup, it loads the sprite named in the
 * create data through ResourceManager into m_imgIcon.
 */
using UnityEngine;
using UnityEngine.UI;
using NLib;

public class UIImageToastWindowCreateData : UIToastWindowCreateData {
	public string spriteName;

}

public class UIImageToastWindow : UIToastWindow {

	[SerializeField] private Image m_imgIcon;
	
	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		var data = createData as UIImageToastWindowCreateData;
		m_imgIcon.sprite = ResourceManager.i.getSprite( data.spriteName );
	}
}
