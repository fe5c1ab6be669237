// Stand-in for the Unity engine (placeholder, to be filled by the engine stand-in work).
namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }
}
