// Stand-in for the engine's coroutines (UnityEngine): Coroutine, WaitForSeconds, WaitForEndOfFrame.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        object waitingOn;
        int yieldedFrame;
        float resumeAt;

        /// <summary>Runs the routine to its next yield.</summary>
        internal void Step()
        {
            try
            {
                done = !routine.MoveNext();
            }
            catch (System.Exception e)
            {
                if (e is TargetInvocationException t) e = t.InnerException;
                string name = routine.GetType().Name;
                int open = name.IndexOf('<'), close = name.IndexOf('>');
                if (open >= 0 && close > open) name = name.Substring(open + 1, close - open - 1);
                Engine.Print($"error {owner.GetType().Name}.{name}: {e.Message}");
                done = true;
            }
            if (done) return;
            waitingOn = routine.Current;
            yieldedFrame = Engine.frame;
            if (waitingOn is WaitForSeconds w) resumeAt = Time.time + w.seconds;
        }

        internal bool Ready(bool endOfFrame)
        {
            if (waitingOn is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (waitingOn is WaitForSeconds) return Time.time >= resumeAt - 1e-4f;
            if (waitingOn is Coroutine inner) return inner.done;
            // Any other value, a bare IEnumerator included, waits one frame; Unity runs a yielded
            // IEnumerator as a nested coroutine and waits for it to finish.
            return Engine.frame > yieldedFrame;
        }
    }
}
