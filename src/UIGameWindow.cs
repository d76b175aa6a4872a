/*
 * Base class for game popups that layers fades, screen blur, main panel hiding and chaining to a
 * previous window onto UIWindow. initialize copies UIGameWindowCreateData into fields, sends blur
 * and main panel messages, and starts the open fade. It then either closes the previous window at
 * once for main windows, or fades it down to 0.05 alpha. Every onClose overload goes through
 * fadeClose, which runs once per window: it fades the previous window back up, fades this one out,
 * and only then calls UIWindow.onClose. Dispose clears the flags so an instance can be opened
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using NLib;


public class UIGameWindowCreateData : UIWindowCreateData {
	public bool	useBlockTouchToClose = true;
	public bool	useFade = true;
	public bool useBlur = false;
	public bool	isMainWindow = false;
	public bool useBlockEscapeKey = false;
	/// <summary>
	/// Seconds to wait before the open fade starts; passed as the delay of the fade tween in
	/// fadeOpen.
	/// </summary>
	public float fadeOpenDelay;
	public UIGameWindow prevWindow;
	/// <summary>
	/// UIMessageWindow passes this callback to onClose when it closes without a yes or no answer.
	/// </summary>
	public System.Action closeCallback;
}

public class UIGameWindow : UIWindow {

    [SerializeField] protected GameObject m_screenBlock;
    [SerializeField] protected UIWindowBlock m_windowBlock;
    [SerializeField] protected RectTransform m_windowTransform;

    /// <summary>
    /// True while this window's own fade runs; fadeOpen and fadeClose return early while it is set.
    /// </summary>
    protected bool m_isWindowTwenning;
    protected bool m_isPrevWindowTwenning;
    protected UIGameWindow m_prevWindow;

    bool m_useBlur;
    bool m_useFade;
    bool m_isMainWindow;
    /// <summary>
    /// Makes fadeClose act only once until Dispose clears the flag.
    /// </summary>
    bool m_isClosed;
    bool m_useBlockEscapeKey;
    float m_fadeOpenDelay = 0f;


    public bool isWindowTwenning { get { return m_isWindowTwenning; } }
    public bool isPrevWindowTwenning { get { return m_isPrevWindowTwenning; } }
    public bool isMainWindow { get { return m_isMainWindow; } }
    public bool useBlur { get { return m_useBlur; } }
    public bool useFade { get { return m_useFade; } }
    public override bool useBlockEscapeKey { get { return m_useBlockEscapeKey; } set { m_useBlockEscapeKey = value ; } }

    void Awake() {
		Console.assert( m_windowTransform != null );
		Console.assert( m_screenBlock != null );

		// The screen block stays hidden except during fades, when it is shown to stop touches.
		m_screenBlock.SetActive( false );
    }

    public override void initialize( UIWindowCreateData createData ) {
        base.initialize( createData );

		var data = createData as UIGameWindowCreateData;

		m_prevWindow = data.prevWindow;
		m_useFade = data.useFade;
		m_useBlur = data.useBlur;
		m_isMainWindow = data.isMainWindow;
		m_useBlockEscapeKey = data.useBlockEscapeKey;
		m_fadeOpenDelay = data.fadeOpenDelay;

        if( data.useBlockTouchToClose && m_windowBlock != null ) {
            m_windowBlock.setOnClick( this.onClose );
        }

		// Blur is enabled only when there is no previous window or the previous one had no blur,
		// so a stack of blurred windows sends a single enable; fadeClose mirrors this check when
		// disabling.
		if( m_useBlur ) {
			if( m_prevWindow != null ) {
				if( m_prevWindow.useBlur == false ) {
					GameMsgManager.i.addMsg( new MsgSetActiveBlur( true ) );
				}
			}
			else {
				GameMsgManager.i.addMsg( new MsgSetActiveBlur( true ) );
			}
		}

		GameMsgManager.i.addMsg( new MsgUISetActiveMainPanel( false, true ) );


		if( m_useFade ) {
			fadeOpen();
		}
			
		// A main window closes its previous window immediately and drops the reference, so its own
		// close will not fade that window back in.
		if( m_isMainWindow ) {
			if( m_prevWindow != null ) {
				m_prevWindow.onCloseImmediate();;
				m_prevWindow = null;
			}
		}
		else {
			fadeDeactivePrevWindow();
		}
    }

    public void fadeActivePrevWindow() {
		if( m_prevWindow == null )
            return;
        
        if( m_isPrevWindowTwenning )
            return;

        m_isPrevWindowTwenning = true;

		// Fades the previous window from 0.05 to 1 alpha over 0.28 seconds; the flag blocks
		// overlapping fades and is cleared in the completion callback.
		TweenHelper.fadeCanvasGroup( m_prevWindow.gameObject, 0.05f, 1.0f, 0.28f, true, Ease.Linear, null, () => { this.m_isPrevWindowTwenning = false; }, 0f );
    }


    public void fadeDeactivePrevWindow() {
		if( m_prevWindow == null )
			return;

		if( m_isPrevWindowTwenning )
            return;

		m_isPrevWindowTwenning = true;

		// If a fade up of the previous window is still running, this fade down request is ignored
		// rather than queued.
		TweenHelper.fadeCanvasGroup( m_prevWindow.gameObject, 1.0f, 0.05f, 0.28f, true, Ease.Linear, null, () => {  this.m_isPrevWindowTwenning = false; }, 0f );
    }

	public override void onClose() {
		fadeClose();
	}

	public override void onClose( float delay ) {
		fadeClose( null, delay );
	}

	public override void onClose( System.Action lastCallback, float delay = 0.0f ) {
		fadeClose( lastCallback, delay );
	}

    /// <summary>
    /// The immediate overloads skip the fade and call UIWindow.onClose with zero delay; their delay
    /// parameter is not used.
    /// </summary>
    public virtual void onCloseImmediate() {
        base.onClose( null, 0f );
    }

    public virtual void onCloseImmediate(float delay = 0.0f) {
        base.onClose(null, 0f);
    }

    public virtual void onCloseImmediate( System.Action lastCallback, float delay = 0.0f ) {
        base.onClose(lastCallback, 0f);
    }

    private void fadeOpen() {
        if( m_isWindowTwenning )
            return;
		
		m_screenBlock.SetActive( true );
        m_isWindowTwenning = true;

        TweenHelper.fadeCanvasGroup( gameObject, 0f, 1f, 0.3f, true, Ease.Linear, null, () => {
            this.m_isWindowTwenning = false;
			this.m_screenBlock.SetActive( false );

			this.onFadeOpenDone();
		}, m_fadeOpenDelay );
    }

    /// <summary>
    /// Hook for subclasses, called after the open fade ends and the screen block is hidden.
    /// </summary>
    protected virtual void onFadeOpenDone() {
        
    }

    private void fadeClose( System.Action lastCallback = null, float delay = 0f ) {
		if( m_isClosed == false ) {
	        // A close requested during a running fade is dropped, not queued, and m_isClosed stays
	        // false so a later call still works; for example, tapping outside during the 0.3
	        // second open fade does nothing.
	        if( m_isWindowTwenning )
	            return;

			m_screenBlock.SetActive( true );

            m_isClosed = true;
            fadeActivePrevWindow();

		    m_isWindowTwenning = true;
			TweenHelper.fadeCanvasGroup( gameObject, 1f, 0f, 0.3f, true, Ease.Linear, null, () => {
		        this.m_isWindowTwenning = false;
		        // The caller's callback and delay reach UIWindow.onClose only after the 0.3 second
		        // fade out has finished.
		        base.onClose( lastCallback, delay );
		    }, 0f );

			if( m_useBlur ) {
				if( m_prevWindow == null || ( m_prevWindow != null && m_prevWindow.useBlur == false ) ) {
					GameMsgManager.i.addMsg( new MsgSetActiveBlur( false ) );
				}
			}

			// The main panel is shown again when at most one window is counted, checked when the
			// fade out starts rather than when it ends.
			if( GameUIManager.i.windowCount <= 1 ) {
				GameMsgManager.i.addMsg( new MsgUISetActiveMainPanel( true, true ) );
			}
		}
    }
	
	override protected void Dispose( bool disposing ) {
		if( disposing ) {
			// Resetting these lets a pooled or reused window open and close again.
			m_isClosed = false;
            m_isWindowTwenning = false;
            m_isPrevWindowTwenning = false;
	        m_prevWindow = null;
            m_useBlockEscapeKey = false;
			base.Dispose( disposing );
		}
	}

}
