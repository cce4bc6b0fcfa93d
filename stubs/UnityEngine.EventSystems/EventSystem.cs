// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: the namespace is imported by the project, nothing in it is called.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}
