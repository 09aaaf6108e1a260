/*
 * Stand-in for the DOTween tweening library (namespace DG.Tweening). The library cannot be had
 * here, so this gives only what the game calls: a sequence of waits and callbacks, tagged with an
 * id and killable by that id. It runs on the frames through UnityEngine.Engine.Later, so its
 * callbacks run on the main thread like the library's. A killed sequence runs no more callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public static class DOTween
    {
        /// <summary>Sequences started and neither finished nor killed.</summary>
        internal static readonly List<Sequence> Live = new List<Sequence>();

        /// <summary>A new empty sequence; it starts on the next frame, after the caller has appended its steps.</summary>
        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            Live.Add(sequence);
            Engine.Later(0f, sequence.Run);
            return sequence;
        }

        /// <summary>Kills every live sequence whose id equals the given one; returns how many.</summary>
        public static int Kill(object id)
        {
            List<Sequence> matching = Live.FindAll(s => Equals(s.Id, id));
            foreach (Sequence s in matching) s.Stop();
            return matching.Count;
        }
    }

    public class Sequence
    {
        // A step is either a wait (Callback null) or a callback.
        private struct Step { public float Seconds; public TweenCallback Callback; }

        private readonly Queue<Step> steps = new Queue<Step>();
        private bool killed;

        internal object Id { get; private set; }

        internal Sequence() { }

        public Sequence AppendInterval(float seconds)
        {
            steps.Enqueue(new Step { Seconds = seconds });
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            steps.Enqueue(new Step { Callback = callback });
            return this;
        }

        public Sequence SetId(object id)
        {
            Id = id;
            return this;
        }

        internal void Stop()
        {
            killed = true;
            DOTween.Live.Remove(this);
        }

        /// <summary>Runs callbacks in order until a wait, which resumes it later; ends when the steps run out.</summary>
        internal void Run()
        {
            while (!killed && steps.Count > 0)
            {
                Step step = steps.Dequeue();
                if (step.Callback != null)
                {
                    step.Callback();
                }
                else if (step.Seconds > 0f)
                {
                    Engine.Later(step.Seconds, Run);
                    return;
                }
            }
            Stop();
        }
    }
}
