// Stand-in for Unity's engine (UnityEngine): AudioSource, a player that holds its clip and settings; nothing is heard.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;

        public void Play() { }
        public void Stop() { }
    }
}
