// Stand-in for the Tacticsoft (TableView) namespace: the game imports it but uses none of its types.
namespace Tacticsoft
{
	public class TableView
	{
	}
}
