// Stand-in for the SimpleJSON namespace: the game imports it but uses none of its types.
namespace SimpleJSON
{
	public abstract class JSONNode
	{
	}
}
