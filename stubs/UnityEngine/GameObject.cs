// Stand-in for the Unity engine (placeholder).
namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        public Transform transform { get; internal set; }
    }
}
