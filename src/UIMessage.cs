/*
 * Defines messages that open message windows through GameUIManager: an OK window, a yes/no window,
 * a yes/no window with an image, and an update window. Each one fills a create-data object from
 * its arguments and opens the window in its constructor, so the window appears as soon as the
 * message is created. Priority and delay are optional trailing parameters passed straight to the
 * base class.
 */
using UnityEngine;
using NLib;
using System;

public class MsgOKMessageWindow : NLib.Msg
{

    public MsgOKMessageWindow(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    /// <summary>
    /// Takes only yes and close callbacks, so noCallback stays at the create data's default.
    /// </summary>
    public MsgOKMessageWindow(string desc, Action yesCallback, Action closeCallback, bool useBlur = false, bool lastWindowDeactive = false, int _priority = 0, float _delay = 0f) : base(_priority, _delay)
    {
        var createData = new UIMessageWindowCreateData();
        // When lastWindowDeactive is true, GameUIManager receives it along with the blur flag set
        // below.
        createData.lastWindowDeactive = lastWindowDeactive;
        createData.messageType = UIMessageWindow.eType.Ok;

        createData.yesCallback = yesCallback; ;
        createData.closeCallback = closeCallback;
        createData.desc = desc;

        createData.useBlur = useBlur;

        MonoSingleton<GameUIManager>.instance.openMessageWindow( createData );
    }
}

public class MsgYesNoMessageWindow : NLib.Msg
{

    public MsgYesNoMessageWindow(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgYesNoMessageWindow(string desc, Action yesCallback, Action noCallback, Action closeCallback, bool useBlur = false, bool lastWindowDeactive = false, int _priority = 0, float _delay = 0f) : base(_priority, _delay)
    {
        var createData = new UIMessageWindowCreateData();
        createData.lastWindowDeactive = lastWindowDeactive;
        createData.messageType = UIMessageWindow.eType.YesNo;
        
        createData.yesCallback = yesCallback;
        createData.noCallback = noCallback;
        createData.closeCallback = closeCallback;
        createData.desc = desc;

        createData.useBlur = useBlur;

        MonoSingleton<GameUIManager>.instance.openMessageWindow( createData );
    }
}

public class MsgYesNoImageMessageWindow : NLib.Msg
{

    public MsgYesNoImageMessageWindow(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgYesNoImageMessageWindow(string spriteName, string desc, Action yesCallback, Action noCallback, Action closeCallback, bool useBlur = false, bool lastWindowDeactive = false, int _priority = 0, float _delay = 0f) : base(_priority, _delay)
    {
        // Uses the image create-data type, which carries spriteName on top of the common fields,
        // and opens it through openImageMessageWindow.
        var createData = new UIImageMessageWindowCreateData();
        createData.lastWindowDeactive = lastWindowDeactive;
        createData.messageType = UIMessageWindow.eType.YesNo;
        
        createData.yesCallback = yesCallback;
        createData.noCallback = noCallback;
        createData.closeCallback = closeCallback;
        createData.desc = desc;

        createData.useBlur = useBlur;

        createData.spriteName = spriteName;
        MonoSingleton<GameUIManager>.instance.openImageMessageWindow( createData );
    }
}

public class MsgUpdateMessageWindow : NLib.Msg
{

    public MsgUpdateMessageWindow(int _priority, float _delay) : base(_priority, _delay)
    {

    }
    public MsgUpdateMessageWindow( string desc, Action yesCallback, Action noCallback, Action closeCallback, bool useBlur = false, bool lastWindowDeactive = false, int _priority = 0, float _delay = 0f ) : base( _priority, _delay )
    {
        var createData = new UIMessageWindowCreateData();
        createData.lastWindowDeactive = lastWindowDeactive;
        // Fills the same fields as the yes/no window, but opens through openUpdateMessageWindow.
        createData.messageType = UIMessageWindow.eType.YesNo;

        createData.yesCallback = yesCallback;
        createData.noCallback = noCallback;
        createData.closeCallback = closeCallback;
        createData.desc = desc;

        createData.useBlur = useBlur;
        // Sets useBlockTouchToClose to false, which the other three messages leave at its default.
        createData.useBlockTouchToClose = false;

        MonoSingleton<GameUIManager>.instance.openUpdateMessageWindow( createData );
    }
}
