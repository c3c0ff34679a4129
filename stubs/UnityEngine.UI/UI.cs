// Stands in for the Unity engine (part 16): the UnityEngine.UI namespace, which src names but does not use.
namespace UnityEngine.UI
{
}
