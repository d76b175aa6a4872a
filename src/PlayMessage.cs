/*
 * Defines UI messages for the play and aquarium screens. They refresh mini panels, carry info,
 * aquarium fish slots, shop item, boat and crew lists, and notification markers. They also clear
 * the carry window, pop pooled floating text, toggle the main panel and show the area title. As
 * with the other messages, each acts in its constructor body as soon as it is created, and the
 * (priority, delay) constructors only forward to the base class. Shop and carry messages first
 * check whether the window at a fixed resource path is open, or test the returned window for null.
 * Scene-bound messages first fetch the current play or aquarium scene.
 */
using UnityEngine;
using NLib;

public class MsgUIRefreshSummonMini : NLib.Msg
{

    public MsgUIRefreshSummonMini(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgUIRefreshSummonMini() : base( 0, 0f )
    {
        // getCurrentUI yields the current UI as UIPlayScene, and a null result skips the refresh.
        UIPlayScene uiPlayScene = MonoSingleton<GameSceneManager>.instance.getCurrentUI<UIPlayScene>();
        if ( uiPlayScene != null )
        {
            uiPlayScene.uiPlayTop.uiSummonMini.refresh();
        }
    }
}

public class MsgUIRefreshQuestMini : NLib.Msg
{

    public MsgUIRefreshQuestMini(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgUIRefreshQuestMini() : base( 0, 0f )
    {
        UIPlayScene uiPlayScene = MonoSingleton<GameSceneManager>.instance.getCurrentUI<UIPlayScene>();
        if ( uiPlayScene != null )
        {
            uiPlayScene.uiPlayTop.uIQuestMini.refresh();
        }
    }
}

public class MsgUIRefreshCarry : NLib.Msg
{

    public MsgUIRefreshCarry(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgUIRefreshCarry() : base( 0, 0f )
    {
        UIPlayScene uiPlayScene = MonoSingleton<GameSceneManager>.instance.getCurrentUI<UIPlayScene>();
        if ( uiPlayScene != null )
        {
            // The top-bar carry info is refreshed whenever the play UI exists. The carry window is
            // refreshed only if getWindowByPath returns one.
            uiPlayScene.uiPlayTop.uiPlayInfo.refreshCarry();

            UICarryWindow carryWindow = MonoSingleton<GameUIManager>.instance.getWindowByPath<UICarryWindow>( "UI/Window/UICarryWindow/UICarryWindow" );
            if ( carryWindow != null )
            {
                carryWindow.refresh();
            }
        }
    }
}

public class MsgUIRefreshAquariumFish : NLib.Msg
{

    public MsgUIRefreshAquariumFish(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgUIRefreshAquariumFish() : base( 0, 0f )
    {
        AquariumScene aquariumScene;
        // Acts only in the aquarium scene, where it refreshes the fish layout group inside the
        // slot panel.
        if ( MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene<AquariumScene>( eScene.Aquarium, out aquariumScene ) )
        {
            var uiScene = aquariumScene.getUI<UIAquariumScene>();
            uiScene.uiAquariumSlots.aquariumFishLayoutGroup.refresh();
        }
    }
}

public class MsgUIRefreshOptionItems : NLib.Msg
{

    public MsgUIRefreshOptionItems(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgUIRefreshOptionItems() : base( 0, 0f )
    {
        // The shop window is fetched and refreshed only after isOpenedByPath reports it open at
        // this path.
        if ( MonoSingleton<GameUIManager>.instance.isOpenedByPath( "UI/Window/UIShopWindow/UIShopWindow" ) )
        {
            var uiShopWindow = MonoSingleton<GameUIManager>.instance.getWindowByPath<UIShopWindow>( "UI/Window/UIShopWindow/UIShopWindow" );
            uiShopWindow.uiOptionItemLayoutGroup.refresh();
        }
    }
    public MsgUIRefreshOptionItems( eAbilityType type ) : base( 0, 0f )
    {
        if ( MonoSingleton<GameUIManager>.instance.isOpenedByPath( "UI/Window/UIShopWindow/UIShopWindow" ) )
        {
            var uiShopWindow = MonoSingleton<GameUIManager>.instance.getWindowByPath<UIShopWindow>( "UI/Window/UIShopWindow/UIShopWindow" );
            // Unlike the parameterless form, which refreshes the whole option-item list, this
            // overload passes the ability type on to the list's refresh.
            uiShopWindow.uiOptionItemLayoutGroup.refresh( type );
        }
    }
}

public class MsgUIRefreshOptionItem : NLib.Msg
{

    public MsgUIRefreshOptionItem(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgUIRefreshOptionItem(eAbilityType type, int tableId) : base( 0, 0f )
    {
        if ( MonoSingleton<GameUIManager>.instance.isOpenedByPath( "UI/Window/UIShopWindow/UIShopWindow" ) )
        {
            var uiShopWindow = MonoSingleton<GameUIManager>.instance.getWindowByPath<UIShopWindow>( "UI/Window/UIShopWindow/UIShopWindow" );
            // Looks up the single entry matching this ability type and table id, and refreshes
            // only that entry.
            var optionItem = uiShopWindow.uiOptionItemLayoutGroup.getItemByTableId( type, tableId );
            optionItem.refresh();
        }
    }
}

public class MsgUIRefreshBoat : NLib.Msg
{

    public MsgUIRefreshBoat(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgUIRefreshBoat() : base( 0, 0f )
    {
        if ( MonoSingleton<GameUIManager>.instance.isOpenedByPath( "UI/Window/UIShopWindow/UIShopWindow" ) )
        {
            var uiShopWindow = MonoSingleton<GameUIManager>.instance.getWindowByPath<UIShopWindow>( "UI/Window/UIShopWindow/UIShopWindow" );
            uiShopWindow.uiBoatLayoutGroup.refresh();
        }
    }
}

public class MsgUIRefreshCrew : NLib.Msg
{

    public MsgUIRefreshCrew(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgUIRefreshCrew() : base( 0, 0f )
    {
        if ( MonoSingleton<GameUIManager>.instance.isOpenedByPath( "UI/Window/UIShopWindow/UIShopWindow" ) )
        {
            var uiShopWindow = MonoSingleton<GameUIManager>.instance.getWindowByPath<UIShopWindow>( "UI/Window/UIShopWindow/UIShopWindow" );
            uiShopWindow.uiCrewLayoutGroup.refresh();
        }
    }
}

public class MsgUIRemoveAllCarryFish : NLib.Msg
{

    public MsgUIRemoveAllCarryFish( int _priority, float _delay ) : base( _priority, _delay )
    {

    }
    public MsgUIRemoveAllCarryFish() : base( 0, 0f )
    {
        if ( MonoSingleton<GameUIManager>.instance.isOpenedByPath( "UI/Window/UICarryWindow/UICarryWindow" ) )
        {
            var carryWindow = MonoSingleton<GameUIManager>.instance.getWindowByPath<UICarryWindow>( "UI/Window/UICarryWindow/UICarryWindow" );
            // Items are removed before the refresh, so the refresh runs on the emptied window.
            carryWindow.removeItems();
            carryWindow.refresh();
        }
    }
}

public class MsgUIPopTriggerTextEffect : NLib.Msg
{

    public MsgUIPopTriggerTextEffect(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgUIPopTriggerTextEffect(UITriggerTextEffect.Type type, string text, params object[] args) : base(0, 0f)
    {
        // Takes a text effect from the pool. A null result means nothing is shown.
        var effect = MonoSingleton<GamePoolManager>.instance.pop<UITriggerTextEffect>( ePool.UITriggerTextEffect );
        if ( effect != null )
        {
            var triggerTextHolder = MonoSingleton<GameSceneManager>.instance.getCurrentUI<UIPlayScene>().triggerTextHolder;
            // SetParent keeps the world transform by default. Local position and scale are
            // therefore reset afterwards, which places the effect at the holder's origin and at
            // the holder's scale.
            effect.transform.SetParent( triggerTextHolder );
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localScale = Vector3.one;

            var desc = text;
            // string.Format runs only when arguments are given, so text containing braces is shown
            // as-is when there are none. For example, text "Got {0}" with args { "Tuna" } displays
            // "Got Tuna".
            if ( 0 < args.Length )
            {
                desc = string.Format( text, args );
            }

            effect.initialize( type, desc );
        }
    }
}

public class MsgUIPopDontMoveTriggerTextEffect : NLib.Msg
{

    public MsgUIPopDontMoveTriggerTextEffect(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgUIPopDontMoveTriggerTextEffect( string desc ) : base( 0, 0f )
    {
        // Placed like MsgUIPopTriggerTextEffect, but it takes its effect from a separate pool. It
        // uses the fixed Fishing type, does no formatting and plays the SeFail sound.
        var effect = MonoSingleton<GamePoolManager>.instance.pop<UITriggerTextEffect>( ePool.UITriggerDontMoveTextEffect );
        if ( effect != null )
        {
            var triggerTextHolder = MonoSingleton<GameSceneManager>.instance.getCurrentUI<UIPlayScene>().triggerTextHolder;
            effect.transform.SetParent( triggerTextHolder );
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localScale = Vector3.one;

            effect.initialize( UITriggerTextEffect.Type.Fishing, desc );

            MonoSingleton<SoundManager>.instance.play( eResource.SeFail, SoundType.SE, 0.0f, 0.0f, false, 3 );
        }
    }
}

public class MsgUISetActiveMainPanel : NLib.Msg
{

    public MsgUISetActiveMainPanel(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgUISetActiveMainPanel( bool active, bool useFade ) : base( 0, 0f )
    {
        PlayScene playScene;
        // Tries the play scene first and the aquarium scene second. Each scene has its own UI type
        // with the same setActiveMainPanel call.
        if ( MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene<PlayScene>( eScene.Play, out playScene ) )
        {
            var ui = playScene.getUI<UIPlayScene>();
            ui.setActiveMainPanel( active, useFade );
        }
        else
        {
            AquariumScene aquariumScene;
            if ( MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene<AquariumScene>( eScene.Aquarium, out aquariumScene ) )
            {
                var ui = aquariumScene.getUI<UIAquariumScene>();
                ui.setActiveMainPanel( active, useFade );
            }
        }
    }
}

public class MsgUISetActiveByMovePanel : NLib.Msg
{

    public MsgUISetActiveByMovePanel(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgUISetActiveByMovePanel( bool active, bool useFade ) : base( 0, 0f )
    {
        PlayScene playScene;
        // Unlike MsgUISetActiveMainPanel, this acts only in the play scene, through the
        // move-specific panel call.
        if ( MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene<PlayScene>( eScene.Play, out playScene ) )
        {
            var ui = playScene.getUI<UIPlayScene>();
            ui.setActiveMainPanelByMove( active, useFade );
        }
    }
}

public class MsgUISetActiveByFishingPanel : NLib.Msg
{

    public MsgUISetActiveByFishingPanel(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgUISetActiveByFishingPanel( bool active, bool useFade) : base( 0, 0f )
    {
        PlayScene playScene;
        // Play scene only, like the move variant, but it uses the fishing-specific panel call.
        if ( MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene<PlayScene>( eScene.Play, out playScene ) )
        {
            var ui = playScene.getUI<UIPlayScene>();
            ui.setActiveMainPanelByFishing( active, useFade );
        }
    }
}

public class MsgUIShowAreaTitleByPortAreaTrigger : NLib.Msg
{

	public MsgUIShowAreaTitleByPortAreaTrigger(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgUIShowAreaTitleByPortAreaTrigger() : base( 0, 0f )
    {
        PlayScene playScene;
        if ( MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene<PlayScene>( eScene.Play, out playScene ) )
        {
            var trigger = playScene.fishingMgr.portAreaTrigger;
            var boat = playScene.fishingMgr.player.boat;
            // Picks Port when the port trigger's bounds overlap the boat's bounds, and Sea
            // otherwise. Both titles are shown through the port trigger.
            if ( trigger.bounds.Intersects( boat.bounds ) )
            {
                playScene.fishingMgr.portAreaTrigger.showAreaTitle( eAreaType.Port );
            }
            else
            {
                playScene.fishingMgr.portAreaTrigger.showAreaTitle( eAreaType.Sea );
            }
        }
    }
}

public class MsgUIRefreshCanAcquiresMarker : NLib.Msg
{

    public MsgUIRefreshCanAcquiresMarker(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgUIRefreshCanAcquiresMarker() : base( 0, 0f )
    {
        PlayScene playScene;
        if ( MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene<PlayScene>( eScene.Play, out playScene ) )
        {
            var uiPlayScene = playScene.getUI<UIPlayScene>();
            // Refreshes the play screen's bottom-bar shop and upgrade markers, then each of the
            // three windows below.
            uiPlayScene.uiPlayBottom.refreshShopMarker();
            uiPlayScene.uiPlayBottom.refreshUpgradeMarker();

            // Each window is refreshed when getWindowByPath returns it. Whether it is open is not
            // checked here, unlike the shop list messages.
            var uiBoxMenuWindow = MonoSingleton<GameUIManager>.instance.getWindowByPath<UIBoxMenuWindow>( "UI/Window/UIBoxMenuWindow/UIBoxMenuWindow" );
            if ( uiBoxMenuWindow != null )
            {
                uiBoxMenuWindow.refreshMarker();
            }

            var uiShopWindow = MonoSingleton<GameUIManager>.instance.getWindowByPath<UIShopWindow>( "UI/Window/UIShopWindow/UIShopWindow" );
            if ( uiShopWindow != null )
            {
                uiShopWindow.refreshMarker();
            }

            var uiBookWindow = MonoSingleton<GameUIManager>.instance.getWindowByPath<UIBookWindow>( "UI/Window/UIBookWindow/UIBookWindow" );
            if ( uiBookWindow != null )
            {
                uiBookWindow.refreshMarker();
            }
        }
    }
}

public class MsgUIRefreshBookMarker : NLib.Msg
{

    public MsgUIRefreshBookMarker(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgUIRefreshBookMarker() : base( 0, 0f )
    {
        PlayScene playScene;
        if ( MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene<PlayScene>( eScene.Play, out playScene ) )
        {
            var uiPlayScene = playScene.getUI<UIPlayScene>();
            // Refreshes only the bottom-bar book marker, and only while a play scene is current.
            uiPlayScene.uiPlayBottom.refreshBookMarker();
        }
    }
}

public class MsgUIRefreshFishnetMarker : NLib.Msg
{

    public MsgUIRefreshFishnetMarker(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgUIRefreshFishnetMarker() : base( 0, 0f )
    {
        PlayScene playScene;
        if ( MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene<PlayScene>( eScene.Play, out playScene ) )
        {
            var uiPlayScene = playScene.getUI<UIPlayScene>();
            // Refreshes only the bottom-bar fishnet marker, and only while a play scene is
            // current.
            uiPlayScene.uiPlayBottom.refreshFishnetMarker();
        }
    }
}
