/*
 * Every tween made here goes into one list, so StopTweens can kill each one and then empty the
 * list. Sequence, Delay and Finish each wrap their work in a new DOTween sequence. Finished tweens
 * stay in the list until StopTweens runs.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace PRILARIX
{
    /// <summary>
    /// Base of Node: makes the DOTween tweens of a node and keeps them, so StopTweens can kill them.
    /// </summary>
    public class JWTweener : MonoBehaviour
    {
        List<Tween> tweens = new List<Tween>();

        public Tween Sequence(Tween[] list)
        {
            Sequence sequence = DOTween.Sequence();
            foreach (Tween tween in list)
            {
                sequence.Append(tween);
            }
            return Keep(sequence);
        }

        public Tween Delay(float time)
        {
            return Keep(DOTween.Sequence().AppendInterval(time));
        }

        public Tween Finish(TweenCallback action)
        {
            return Keep(DOTween.Sequence().AppendCallback(action));
        }

        public void StopTweens()
        {
            foreach (Tween tween in tweens)
            {
                tween.Kill();
            }
            tweens.Clear();
        }

        Tween Keep(Tween tween)
        {
            tweens.Add(tween);
            return tween;
        }
    }
}
