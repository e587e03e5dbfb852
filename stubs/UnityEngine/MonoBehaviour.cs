// Stand-in for Unity's MonoBehaviour: Invoke/InvokeRepeating and coroutines run by the host's frame loop
// (WaitForSeconds in scaled time, null for the next frame, nested coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class AsyncOperation : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly string m_MethodName;
        internal readonly IEnumerator m_Root;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        float m_ResumeTime;
        Coroutine m_WaitFor;
        int m_LastFrame = -1;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Root = routine;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                if (m_Done || m_LastFrame == Time.frameCount) return false;
                if (m_WaitFor != null && !m_WaitFor.m_Done) return false;
                return Time.time >= m_ResumeTime;
            }
        }

        // Runs the routine up to its next yield.
        internal void Advance()
        {
            m_LastFrame = Time.frameCount;
            m_WaitFor = null;
            m_ResumeTime = 0f;
            while (m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); m_Done = true; return; }
                if (!more) { m_Stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator) { m_Stack.Push((IEnumerator)cur); continue; }
                if (cur is WaitForSeconds) m_ResumeTime = Time.time + ((WaitForSeconds)cur).m_Seconds;
                else if (cur is Coroutine) m_WaitFor = (Coroutine)cur;
                return;
            }
            m_Done = true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal readonly List<Host.Invocation> m_Invokes = new List<Host.Invocation>();

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            m_Invokes.Add(new Host.Invocation { m_Method = methodName, m_Time = Time.time + time, m_Repeat = repeatRate });
            Host.Track(this);
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Start(routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Host.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            return Start((IEnumerator)m.Invoke(this, args), methodName);
        }
        Coroutine Start(IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine(this, routine, methodName);
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return c;
            }
            m_Coroutines.Add(c);
            Host.Track(this);
            c.Advance();
            return c;
        }
        public void StopAllCoroutines() { Stop(c => true); }
        void Stop(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in m_Coroutines) if (match(c)) c.m_Done = true;
            m_Coroutines.RemoveAll(match);
        }
    }
}
