// Stand-in for spine-csharp's AnimationState (Spine is not here; the skeleton data is blank art).
using System.Collections.Generic;

namespace Spine
{
    /// <summary>
    /// Plays one track of named animations over frames. Every animation lasts Duration, since the
    /// skeleton data is blank. A non-looping animation raises one event named as itself (Int 1)
    /// half-way, the Skill animation a second one (Int 0) as it ends, and Complete when it ends; a
    /// looping one raises Complete at the end of each loop.
    /// </summary>
    public class AnimationState
    {
        public const float Duration = 1f;

        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public delegate void EventDelegate(AnimationState state, int trackIndex, Spine.Event e);

        public event CompleteDelegate Complete;

        public event EventDelegate Event;

        private class Entry
        {
            public string Name;
            public bool Loop;
            public float Time;
            public float Delay;
            public Entry Next;
        }

        private Entry current;

        private readonly AnimationStateData data = new AnimationStateData();

        public AnimationStateData Data
        {
            get { return data; }
        }

        /// <summary>
        /// The name of the animation now playing on track 0, or null.
        /// </summary>
        public string AnimationName
        {
            get { return current == null ? null : current.Name; }
        }

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            current = new Entry { Name = animationName, Loop = loop };
        }

        /// <summary>
        /// Queues an animation. A delay above 0 counts from the start of the one before it; 0 or
        /// less counts from its end.
        /// </summary>
        public void AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            Entry entry = new Entry { Name = animationName, Loop = loop, Delay = delay > 0 ? delay : Duration + delay };
            if (current == null)
            {
                current = entry;
                return;
            }
            Entry last = current;
            while (last.Next != null)
            {
                last = last.Next;
            }
            last.Next = entry;
        }

        /// <summary>
        /// Moves the animation on by deltaTime seconds and raises what it passes. A handler that
        /// starts another animation ends this update.
        /// </summary>
        public void Update(float deltaTime)
        {
            Entry entry = current;
            if (entry == null)
            {
                return;
            }
            float lastTime = entry.Time;
            entry.Time += deltaTime;
            if (!entry.Loop && lastTime < Duration / 2 && entry.Time >= Duration / 2)
            {
                if (Event != null)
                {
                    Event(this, 0, new Spine.Event(entry.Name, 1));
                }
                if (current != entry)
                {
                    return;
                }
            }
            bool ended = entry.Loop ? (int)(entry.Time / Duration) > (int)(lastTime / Duration)
                : lastTime < Duration && entry.Time >= Duration;
            if (ended && !entry.Loop && entry.Name == "Skill" && Event != null)
            {
                // The skill's closing event (Int 0): its show ends and its caster can be hurt again.
                Event(this, 0, new Spine.Event(entry.Name, 0));
                if (current != entry)
                {
                    return;
                }
            }
            if (ended)
            {
                if (Complete != null)
                {
                    Complete(this, 0, (int)(entry.Time / Duration));
                }
                if (current != entry)
                {
                    return;
                }
            }
            if (entry.Next != null && entry.Time >= entry.Next.Delay)
            {
                current = entry.Next;
            }
        }
    }

    /// <summary>
    /// Mix times only shape the blend between drawn animations; nothing is drawn here.
    /// </summary>
    public class AnimationStateData
    {
        public void SetMix(string fromName, string toName, float duration)
        {
        }
    }
}
