using UnityEngine;
using UnityEngine.UI;
using NLib;

/// <summary>
/// yesCallback buys with gold and adsCallback by watching an ad; each gets the window and closes it
/// once the purchase is done. A null callback hides its button.
/// </summary>
public class UIBuyWindowCreateData : UIGameWindowCreateData {
	public int price;
	public string desc;
	public System.Action<UIBuyWindow> yesCallback;
	public System.Action<UIBuyWindow> adsCallback;
}

// 구매 확인 팝업
public class UIBuyWindow : UIGameWindow {

	[SerializeField] private Text m_textDesc;
	[SerializeField] private Text m_textPrice;
	[SerializeField] private Button m_btnBuy;
	[SerializeField] private Button m_btnAds;

	private System.Action<UIBuyWindow> m_yesCallback;
	private System.Action<UIBuyWindow> m_adsCallback;

	void Awake() {
		Console.assert( m_textDesc != null );
		Console.assert( m_textPrice != null );
		Console.assert( m_btnBuy != null );
		Console.assert( m_btnAds != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		var data = createData as UIBuyWindowCreateData;
		m_yesCallback = data.yesCallback;
		m_adsCallback = data.adsCallback;

		m_textDesc.setText( data.desc );
		m_textPrice.setText( data.price.intComma() );
		m_btnBuy.gameObject.SetActive( m_yesCallback != null );
		m_btnAds.gameObject.SetActive( m_adsCallback != null );
	}

	public void onBuy() {
		m_yesCallback( this );
	}

	public void onAds() {
		m_adsCallback( this );
	}
}
