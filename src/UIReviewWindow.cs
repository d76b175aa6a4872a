using UnityEngine;
using NLib;

/// <summary>
/// Asks for a store review; every close marks it asked, so it never opens again.
/// </summary>
public class UIReviewWindow : UIGameWindow {

	public void onReview() {
		Application.OpenURL( "market://details?id=" + Application.identifier );
		onClose();
	}

	public override void onClose() {
		NonMonoSingleton<User>.instance.userInfo.isAskReview = true;
		base.onClose();
	}
}
