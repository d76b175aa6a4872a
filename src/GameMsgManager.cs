/*
 * Starts the message manager with the per-pass processing count from GameSettings.
 */
using UnityEngine;
using NLib;

public class GameMsgManager : UnityMsgManager<GameMsgManager>
{

    public void initialize()
    {
        base.initialize(GameSettings.instance.msg.oneTimeProcessCount);
    }
}
