// Stand-in for Unity's legacy Animation component. Issue 2 holds only what the object model names; clips that
// play for their length and animation events come with the tennis match.
namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class Animation : Behaviour
    {
    }
}
