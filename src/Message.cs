/*
 * Defines messages that act on the current scene. They switch hook effects and bait size, respawn
 * a hooked fish, colour the bait, pop a disappear effect, set camera, play and fishing states,
 * toggle blur with a time pause, swap boat and crew, and move from play to the aquarium. Each
 * action runs in the constructor body, so it takes effect when the object is created, before the
 * instance is handed to addMsg. The (priority, delay) constructors only forward to the base class.
 * Most messages first look up the current PlayScene and do nothing when there is none.
 */
using UnityEngine;
using NLib;

public class MsgRefreshHookEffectByValidate : NLib.Msg
{
    public MsgRefreshHookEffectByValidate(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    /// <summary>
    /// Takes no arguments and reads each ability's equip state from user data at the moment it is
    /// created.
    /// </summary>
    public MsgRefreshHookEffectByValidate() : base( 0, 0f )
    {
        // Each nested message applies its effect inside its own constructor, so all four run right
        // here in this order. BaitGrade comes first and may turn on the hide-bait effect. Next is
        // BaitGuard, then HideBait, which sets that same effect again from its own equip state,
        // and finally Fish.
        MonoSingleton<GameMsgManager>.instance.addMsg( new MsgSetActiveHookEffect(eAbilityType.BaitGrade, NonMonoSingleton<User>.instance.userOptionItem.isEquip( eAbilityType.BaitGrade ) ) );
        MonoSingleton<GameMsgManager>.instance.addMsg( new MsgSetActiveHookEffect(eAbilityType.BaitGuard, NonMonoSingleton<User>.instance.userOptionItem.isEquip( eAbilityType.BaitGuard ) ) );
        MonoSingleton<GameMsgManager>.instance.addMsg( new MsgSetActiveHookEffect(eAbilityType.HideBait, NonMonoSingleton<User>.instance.userOptionItem.isEquip( eAbilityType.HideBait ) ) );
        MonoSingleton<GameMsgManager>.instance.addMsg( new MsgSetActiveHookEffect(eAbilityType.Fish, NonMonoSingleton<User>.instance.userOptionItem.isEquip( eAbilityType.Fish ) ) );
    }
}

public class MsgSetActiveHookEffect : NLib.Msg
{
    public MsgSetActiveHookEffect(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    /// <summary>
    /// Maps one ability type to one hook action. A type other than these four, or no current play
    /// scene, changes nothing.
    /// </summary>
    public MsgSetActiveHookEffect(eAbilityType type, bool active) : base(0, 0f)
    {
        PlayScene playScene;
        if ( MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene<PlayScene>( eScene.Play, out playScene ) )
        {
            var hook = playScene.fishingMgr.player.fishHook;
            if ( type == eAbilityType.BaitGuard )
            {
                hook.setActiveBaitGuardEffect( active );
            }
            else if ( type == eAbilityType.HideBait )
            {
                hook.setActiveHideBaitEffect( active );
            }
            else if (type == eAbilityType.BaitGrade)
            {
                // BaitGrade has no effect switch of its own. When active, it writes the equipped
                // ability value into the bait size. When inactive, this branch changes nothing,
                // and bait size is cleared by MsgResetHookEffect instead.
                if ( active )
                {
                    float value;
                    // The bool result is not checked. The branch below acts only if value comes
                    // back above zero.
                    NonMonoSingleton<User>.instance.userOptionItem.tryGetEquipAbilityValue( type, out value );
                    if ( 0 < value )
                    {
                        // The float is truncated to int before the cast to the size enum, so both
                        // 2.0 and 2.9 give size value 2.
                        NonMonoSingleton<User>.instance.userStatus.eBaitSize = ( eSizeType )( int )value;

                        // Turns the hide-bait effect on as well when hide bait is equipped. active
                        // is always true at this point.
                        if ( NonMonoSingleton<User>.instance.userOptionItem.isEquip( eAbilityType.HideBait ) )
                        {
                            hook.setActiveHideBaitEffect( active );
                        }
                    }
                }
            }
            else if ( type == eAbilityType.Fish )
            {
                hook.setActiveSpecialHookEffect( active );
            }
        }
    }
}

/// <summary>
/// Clears the bait size and all three hook effects. This undoes MsgRefreshHookEffectByValidate.
/// </summary>
public class MsgResetHookEffect : NLib.Msg
{

    public MsgResetHookEffect(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgResetHookEffect() : base( 0, 0f )
    {
        PlayScene playScene;
        if ( MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene<PlayScene>( eScene.Play, out playScene ) )
        {
            var hook = playScene.fishingMgr.player.fishHook;
            // Bait size is reset first, then the three hook effects are switched off. Without a
            // current play scene, nothing at all is reset.
            NonMonoSingleton<User>.instance.userStatus.resetBaitSize();

            hook.setActiveBaitGuardEffect( false );
            hook.setActiveHideBaitEffect( false );
            hook.setActiveSpecialHookEffect( false );
        }
    }
}

public class MsgRespawnHangedFish : NLib.Msg
{

    public MsgRespawnHangedFish(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgRespawnHangedFish() : base( 0, 0f )
    {
        PlayScene playScene;
        if ( MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene<PlayScene>( eScene.Play, out playScene ) )
        {
            var hook = playScene.fishingMgr.player.fishHook;
            // Clearing the reference right after reserving the respawn means a repeated message
            // finds no fish and does nothing.
            if ( hook.hangedFish != null )
            {
                hook.hangedFish.reserveRespawn();
                hook.hangedFish = null;
            }
        }
    }
}

public class MsgRefreshBaitColor : NLib.Msg
{

    public MsgRefreshBaitColor(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgRefreshBaitColor( eSizeType type ) : base( 0, 0f )
    {
        // Looks up the scene with getCurrentScene and a null check rather than by scene id. It
        // also skips the call when the player has no hook.
        PlayScene playScene = MonoSingleton<GameSceneManager>.instance.getCurrentScene<PlayScene>();
        if ( playScene != null )
        {
            var hook = playScene.fishingMgr.player.fishHook;
            if ( hook != null )
            {
                hook.setColorBySizeType( type );
            }
        }
    }
}

public class MsgPopDisappearEffect : NLib.Msg
{

    public MsgPopDisappearEffect(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgPopDisappearEffect() : base( 0, 0f )
    {
        PlayScene scene;
        if ( MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene<PlayScene>( eScene.Play, out scene ) )
        {
            var hook = scene.fishingMgr.player.fishHook;
            if ( hook != null )
            {
                // pop may return null, in which case no effect is placed, but the sound below
                // still plays.
                var pool = MonoSingleton<GamePoolManager>.instance.pop<GameBasePool>( ePool.DisappearEffect );
                if ( pool != null )
                {
                    // Parenting to the hook makes the effect follow it. The position is then set
                    // in world space to the hook's current position.
                    pool.transform.parent = hook.transform;
                    pool.transform.position = hook.position;
                }

                MonoSingleton<SoundManager>.instance.play( eResource.SeFishFlap, SoundType.SE, 0.0f, 0.0f, false, 3 );
            }
        }
    }
}

public class MsgSetCameraState : NLib.Msg
{
    public MsgSetCameraState(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgSetCameraState( CameraController.eCamera type, Transform target, params object[] args) : base(0, 0f)
    {
        PlayScene scene = MonoSingleton<GameSceneManager>.instance.getCurrentScene<PlayScene>();
        if ( scene != null )
        {
            var camera = scene.cameraController;
            // Passes the target and any extra args through unchanged to the camera controller's
            // state switch.
            camera.setStateCase(type, target, args);
        }
    }
}

public class MsgSetPlayState : NLib.Msg
{

    public MsgSetPlayState(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgSetPlayState(PlayStateMachine.eCase state, params object[]  args) : base(0, 0f)
    {
        PlayScene scene = MonoSingleton<GameSceneManager>.instance.getCurrentScene<PlayScene>();
        if ( scene != null )
        {
            // Switches the play scene's state machine to the given case, forwarding args as given.
            scene.setStateCase( state, args );
        }
    }
}

public class MsgSetFishingState : NLib.Msg
{

    public MsgSetFishingState(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgSetFishingState(FishingStateMachine.eCase state, params object[]  args) : base(0, 0f)
    {
        PlayScene scene = MonoSingleton<GameSceneManager>.instance.getCurrentScene<PlayScene>();
        if ( scene != null )
        {
            // Works like MsgSetPlayState, but drives the fishing manager's state machine instead
            // of the scene's.
            scene.fishingMgr.setStateCase( state, args );
        }
    }
}

public class MsgSetActiveBlur : NLib.Msg
{

    public MsgSetActiveBlur(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgSetActiveBlur( bool active) : base( 0, 0f )
    {
        PlayScene playScene;
        // The scene lookup and the already-matching test share one condition. So a play scene
        // whose blur already equals active also falls through to the aquarium lookup below.
        if ( MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene<PlayScene>( eScene.Play, out playScene ) && active != playScene.cameraController.isBlurred )
        {
            playScene.cameraController.setActiveBlur( active );

            if ( active )
            {
                // A time scale of 0 halts time-scaled updates while the blur is shown, and 1
                // restores normal speed on removal.
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
            }
        }
        else
        {
            AquariumScene aquariumScene;
            if ( MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene<AquariumScene>( eScene.Aquarium, out aquariumScene ) )
            {
                // When the aquarium's blur already matches, neither the blur nor Time.timeScale is
                // touched.
                if ( active != aquariumScene.cameraController.isBlurred )
                {
                    aquariumScene.cameraController.setActiveBlur( active );

                    if ( active )
                    {
                        Time.timeScale = 0;
                    }
                    else
                    {
                        Time.timeScale = 1;
                    }
                }
            }
        }
    }
}

public class MsgRefreshMoveEnd : NLib.Msg
{

    public MsgRefreshMoveEnd(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgRefreshMoveEnd() : base( 0, 0f )
    {
        PlayScene playScene = MonoSingleton<GameSceneManager>.instance.getCurrentScene<PlayScene>();
        if ( playScene != null )
        {
            playScene.fishingMgr.refreshMoveEnd();
        }
    }
}

public class MsgChangeBoat : NLib.Msg
{

     public MsgChangeBoat(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgChangeBoat() : base( 0, 0f )
    {
        PlayScene playScene = MonoSingleton<GameSceneManager>.instance.getCurrentScene<PlayScene>();
        if ( playScene != null )
        {
            // Reads the equipped boat id from user data at creation time, so user data must
            // already hold the new id when this message is created.
            playScene.fishingMgr.player.boat.setBoat( NonMonoSingleton<User>.instance.userBoat.equipId );
        }
    }
}

public class MsgChangeCrew : NLib.Msg
{

     public MsgChangeCrew(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgChangeCrew() : base( 0, 0f )
    {
        PlayScene playScene = MonoSingleton<GameSceneManager>.instance.getCurrentScene<PlayScene>();
        if ( playScene != null )
        {
            var crew = playScene.fishingMgr.player.crew;
            // The crew must be set first. The hook joint and the fish line below attach to the
            // rod-end rigidbody of the crew that was just set.
            crew.setCrew( NonMonoSingleton<User>.instance.userCrew.equipId );

            var hook = playScene.fishingMgr.player.fishHook;
            hook.setJointConnectBody( crew.rodEndRigidbody );

            var fishLine = playScene.fishingMgr.player.fishLine;
            // The line is stretched from the new rod end to the hook.
            fishLine.setLine( crew.rodEndRigidbody.transform, hook.transform );
        }
    }
}

public class MsgLoadScenePlayToAquarium : NLib.Msg
{

     public MsgLoadScenePlayToAquarium(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgLoadScenePlayToAquarium() : base( 0, 0f )
    {
        PlayScene playScene = MonoSingleton<GameSceneManager>.instance.getCurrentScene<PlayScene>();
        if ( playScene != null )
        {
            // Stores the player's x position and the current day value in user info before the
            // load starts.
            NonMonoSingleton<User>.instance.userInfo.curPlayerPosX = playScene.fishingMgr.player.transform.position.x;
            NonMonoSingleton<User>.instance.userInfo.curDayEvaluate = playScene.dayController.dayEvaluate;

            // Builds a one-item loading container that loads the aquarium scene for the user's
            // current aquarium id, then starts it.
            var loadingContainer = new GameSceneLoadingContainer();
            var loadSceneData = new AquariumLoadSceneData();
            loadSceneData.aquariumId = NonMonoSingleton<User>.instance.userInfo.curAquariumId;
            var loadingItem = new GameLoadingItemLoadScene( eScene.Aquarium, loadSceneData );
            loadingContainer.add( loadingItem );
            loadingContainer.start();

            // The nested constructor switches the play state to MoveScene immediately, after the
            // load has already been started.
            MonoSingleton<GameMsgManager>.instance.addMsg( new MsgSetPlayState( PlayStateMachine.eCase.MoveScene ) );
        }
    }
}
