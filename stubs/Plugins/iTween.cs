// Stand-in for the iTween subset the game uses (pixelplacement): FadeTo, MoveTo and ShakePosition run over frames
// by an iTween component on the target, which then sends the "oncomplete" method by name and removes itself.
// Hashtable keys read: time, delay, ignoretimescale, easetype, alpha, position, islocal, amount, oncomplete,
// oncompletetarget, oncompleteparams (looktarget, orienttopath and looptype are not run).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutQuad }
    public enum LoopType { none }

    enum Kind { Fade, Move, Shake }

    Kind m_Kind;
    Hashtable m_Args;
    float m_Elapsed;
    bool m_Started;
    Vector3 m_From, m_To;

    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, Kind.Fade, args); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.Shake, args); }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_Kind = kind;
        tween.m_Args = new Hashtable(args);
    }

    void Update()
    {
        m_Elapsed += true.Equals(m_Args["ignoretimescale"]) ? Time.unscaledDeltaTime : Time.deltaTime;
        float delay = Number("delay", 0f);
        if (m_Elapsed < delay) return;
        if (!m_Started) Begin();
        float duration = Number("time", 1f);
        float t = duration > 0f ? Mathf.Clamp01((m_Elapsed - delay) / duration) : 1f;
        Apply(t);
        if (t < 1f) return;

        enabled = false;
        Destroy(this);
        string method = m_Args["oncomplete"] as string;
        if (method == null) return;
        GameObject receiver = m_Args["oncompletetarget"] as GameObject ?? gameObject;
        receiver.SendMessage(method, m_Args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
    }

    // The start and end values are taken when the tween starts, after its delay.
    void Begin()
    {
        m_Started = true;
        m_From = true.Equals(m_Args["islocal"]) ? transform.localPosition : transform.position;
        switch (m_Kind)
        {
            case Kind.Fade:
                m_From.x = renderer != null ? renderer.material.color.a : guiTexture.color.a;
                m_To.x = Number("alpha", 0f);
                break;
            case Kind.Move:
                object position = m_Args["position"];
                m_To = position is Transform ? ((Transform)position).position : (Vector3)position;
                break;
            case Kind.Shake:
                m_To = (Vector3)m_Args["amount"];
                break;
        }
    }

    void Apply(float t)
    {
        if (m_Kind == Kind.Fade)
        {
            float alpha = Mathf.Lerp(m_From.x, m_To.x, Ease(t));
            if (renderer != null) renderer.material.color = WithAlpha(renderer.material.color, alpha);
            if (guiTexture != null) guiTexture.color = WithAlpha(guiTexture.color, alpha);
            return;
        }
        Vector3 p = m_From;
        if (m_Kind == Kind.Move) p = Vector3.Lerp(m_From, m_To, Ease(t));
        else if (t < 1f) p += Vector3.Scale(m_To, UnityEngine.Random.insideUnitSphere) * (1f - t);
        if (true.Equals(m_Args["islocal"])) transform.localPosition = p;
        else transform.position = p;
    }

    float Ease(float t)
    {
        if (!EaseType.easeInOutQuad.Equals(m_Args["easetype"])) return t;
        return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
    }

    float Number(string key, float fallback)
    {
        object v = m_Args[key];
        return v == null ? fallback : Convert.ToSingle(v);
    }

    static Color WithAlpha(Color c, float alpha)
    {
        c.a = alpha;
        return c;
    }
}
