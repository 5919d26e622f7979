// Stand-in for DOTween (DG.Tweening), which is not served by NuGet: only what PRILARIX.JWTweener
// calls. A Sequence runs its parts one after another; tweens not inside a sequence are driven each
// frame by a hidden component, on unscaled time after SetUpdate(true). Not DOTween's code.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal bool independentUpdate, killed;

        public Tween SetUpdate(bool isIndependentUpdate)
        {
            independentUpdate = isIndependentUpdate;
            return this;
        }

        public void Kill() { killed = true; }

        // Runs for `time` seconds; true when done, with what is left of the time.
        internal virtual bool Run(ref float time) { return true; }
    }

    class Interval : Tween
    {
        internal float duration, elapsed;

        internal override bool Run(ref float time)
        {
            elapsed += time;
            time = System.Math.Max(0, elapsed - duration);
            return elapsed >= duration;
        }
    }

    class Callback : Tween
    {
        internal TweenCallback callback;

        internal override bool Run(ref float time)
        {
            callback();
            return true;
        }
    }

    public class Sequence : Tween
    {
        List<Tween> parts = new List<Tween>();
        int current;

        public Sequence Append(Tween t)
        {
            DOTween.running.Remove(t);
            parts.Add(t);
            return this;
        }

        public Sequence AppendInterval(float interval) { return Append(new Interval { duration = interval }); }
        public Sequence AppendCallback(TweenCallback callback) { return Append(new Callback { callback = callback }); }

        internal override bool Run(ref float time)
        {
            for (; current < parts.Count && !killed; current++)
                if (!parts[current].killed && !parts[current].Run(ref time)) return false;
            return true;
        }
    }

    public static class DOTween
    {
        internal static List<Tween> running = new List<Tween>();
        static Runner runner;

        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (Tween t in running.ToArray())
                {
                    float time = t.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
                    if (t.killed || t.Run(ref time)) running.Remove(t);
                }
            }
        }

        public static Sequence Sequence()
        {
            if (!runner)
            {
                running.Clear();
                runner = new GameObject("[DOTween]").AddComponent<Runner>();
            }
            Sequence s = new Sequence();
            running.Add(s);
            return s;
        }
    }
}
