// Stand-in for the Unity engine: Coroutine, the yield instructions, AsyncOperation and
// UnityEngine.SceneManagement. EngineLoop steps the coroutines.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool finished;
        internal EngineLoop.WaitKind waitKind;
        internal object waitFor;
        internal double waitUntil;
        internal int yieldFrame;
        internal bool yieldedAtEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        public float waitTime;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;

        public bool isDone
        {
            get { return done; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Loads happen at the next frame step: see EngineLoop.
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            // A second call before the next step replaces the queued scene, so only the last one
            // named is built, yet every returned operation ends done. Unity loads each requested
            // scene.
            return EngineLoop.QueueScene(sceneName);
        }
    }
}
