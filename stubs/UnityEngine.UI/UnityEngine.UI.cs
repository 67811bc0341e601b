// Stand-in for the namespaces UnityEngine.UI and UnityEngine.Scripting: the game imports them but the interface is
// FairyGUI's; one type each, named so as not to clash with FairyGUI's.
namespace UnityEngine.UI
{
	public class CanvasScaler : MonoBehaviour
	{
	}
}

namespace UnityEngine.Scripting
{
	public class PreserveAttribute : System.Attribute
	{
	}
}
