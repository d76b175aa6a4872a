// Stand-in for the maker's NLib: Msg, a message for UnityMsgManager's queue. This game's messages do their work in their constructors.
namespace NLib
{
    public class Msg
    {
        /// <summary>Higher first.</summary>
        internal int priority { get; private set; }
        /// <summary>Seconds the message waits in the queue before it is handled.</summary>
        internal float delay { get; set; }

        public Msg(int _priority, float _delay)
        {
            priority = _priority;
            delay = _delay;
        }
    }
}
