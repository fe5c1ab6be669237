// Stand-in for MiniJSON: the game only names the namespace and the Json class (using directives).
namespace MiniJSON
{
	public static class Json
	{
	}
}
