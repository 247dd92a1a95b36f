// Stand-in for the SimpleJSON library: the scripts only import its namespace, so this placeholder type is all it holds.
namespace SimpleJSON {
	public class JSONNode {
	}
}
