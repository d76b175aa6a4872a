using UnityEngine;
using UnityEngine.UI;
using NLib;

public class UIObserveSummonWindowCreateData : UIGameWindowCreateData {
	public int summonTableId;
}

/// <summary>
/// Names the boss the camera follows after a summon. Closing it (its OK button; touch and Escape are
/// blocked) brings the camera back to the boat and lets the summon timer run.
/// </summary>
public class UIObserveSummonWindow : UIGameWindow {

	[SerializeField] private Text m_textName;

	void Awake() {
		Console.assert( m_textName != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		var summonRow = NonMonoSingleton<GameTableManager>.instance.getRow<SummonRow>( (int)eTable.Summon, ( createData as UIObserveSummonWindowCreateData ).summonTableId );
		var fishRow = NonMonoSingleton<GameTableManager>.instance.getRow<FishRow>( (int)eTable.Fish, summonRow.summonFishId );
		m_textName.setText( StringHelper.get( fishRow.nameId ) );
	}

	public override void onClose() {
		onClose( () => {
			PlayScene playScene;
			if( MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene<PlayScene>( eScene.Play, out playScene ) ) {
				playScene.isPauseSummonTime = false;
				MonoSingleton<GameMsgManager>.instance.addMsg( new MsgSetCameraState( CameraController.eCamera.Idle, playScene.fishingMgr.player.defaultCameraDummy ) );
			}
		} );
	}
}
