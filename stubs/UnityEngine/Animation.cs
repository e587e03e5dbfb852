// Stand-in for Unity's legacy Animation component: nothing is animated, but a clip plays for its length (the host
// sets lengths; 1 s otherwise) scaled by its speed, then stops unless it loops, and its AnimationEvents send their
// message to the GameObject when their time is passed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
    }

    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
        public float length { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
    }

    [Serializable]
    public sealed class AnimationState
    {
        internal AnimationClip m_Clip;
        internal string m_Name;
        internal bool m_Playing;
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float length { get { return m_Clip.length; } }
        public WrapMode wrapMode { get; set; }
    }

    public class Animation : Behaviour
    {
        static readonly List<Animation> s_All = new List<Animation>();
        readonly List<AnimationState> m_States = new List<AnimationState>();
        AnimationClip m_Clip;

        static Animation() { Host.AddFrameSystem(Step); }
        public Animation() { s_All.Add(this); }

        // The default clip; the first clip held when the host set none.
        public AnimationClip clip
        {
            get { return m_Clip ?? (m_States.Count > 0 ? m_States[0].m_Clip : null); }
            set { m_Clip = value; }
        }
        public bool isPlaying { get { return m_States.Exists(s => s.m_Playing); } }
        public bool IsPlaying(string name) { AnimationState s = m_States.Find(x => x.m_Name == name); return s != null && s.m_Playing; }

        // A clip the animation does not hold is made with the default length so that the game keeps running.
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s = m_States.Find(x => x.m_Name == name);
                if (s != null) return s;
                AddClip(new AnimationClip { name = name }, name);
                return m_States[m_States.Count - 1];
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_States.RemoveAll(s => s.m_Name == newName);
            m_States.Add(new AnimationState { m_Clip = clip, m_Name = newName, wrapMode = clip.wrapMode });
        }

        // A clip already playing goes on; the others stop.
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            foreach (AnimationState s in m_States) if (s != state) { s.m_Playing = false; s.time = 0f; }
            if (!state.m_Playing) { state.m_Playing = true; state.time = 0f; }
            return true;
        }

        static void Step()
        {
            s_All.RemoveAll(a => a.m_Destroyed);
            foreach (Animation a in s_All.ToArray())
            {
                if (a.gameObject == null || a.gameObject.m_IsAsset || !a.isActiveAndEnabled) continue;
                foreach (AnimationState s in a.m_States.ToArray()) if (s.m_Playing) a.Advance(s);
            }
        }

        void Advance(AnimationState s)
        {
            float length = s.length, t0 = s.time, t1 = t0 + Time.deltaTime * s.speed;
            bool loops = s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong;
            List<AnimationEvent> due = new List<AnimationEvent>();
            for (; loops && length > 0f && t1 >= length; t1 -= length, t0 = 0f)
                due.AddRange(s.m_Clip.m_Events.FindAll(e => e.time >= t0 && e.time < length));
            bool ended = !loops && t1 >= length;
            due.AddRange(s.m_Clip.m_Events.FindAll(e => e.time >= t0 && (e.time < t1 || (ended && e.time <= length))));
            s.time = ended ? length : t1;
            foreach (AnimationEvent e in due) gameObject.SendMessage(e.functionName);
            // Stopped unless an event restarted or stopped it, or the clip holds its last frame.
            if (ended && s.m_Playing && s.time == length && s.wrapMode != WrapMode.ClampForever) { s.m_Playing = false; s.time = 0f; }
        }
    }
}
