// Stand-in for Unity's Animator: the project only requires the component to exist.
namespace UnityEngine
{
    public class Animator : Behaviour { }
}
