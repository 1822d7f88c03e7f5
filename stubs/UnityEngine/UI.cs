// Stand-in for the Unity engine: the UnityEngine.UI namespace (src imports it but uses none of its types).
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour { }
}
