// Stand-in for the SimpleJSON library: the scripts only import its namespace.
namespace SimpleJSON {
}
