// Stand-in for the engine's Animator (UnityEngine). No pose is animated: the host wires which
// trigger or clip ends after how long in which animation event, and the event is sent to the
// animator's object, as the engine's animation events are.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal readonly List<(string clip, float seconds, string evt)> events = new List<(string, float, string)>();
        internal string startClip, state;

        /// <summary>Setting the trigger of the animation already playing changes nothing.</summary>
        public void SetTrigger(string name)
        {
            if (name != state) Play(name);
        }

        internal void Play(string clip)
        {
            state = clip;
            foreach (var e in events)
                if (e.clip == clip) Engine.animationEvents.Add((Time.time + e.seconds, this, e.evt));
        }
    }
}
