// Stand-in for the community Unity UI Extensions add-on (not the real product): the game's files
// name its namespace but call nothing of it; this marker only lets that using line resolve.
namespace UnityEngine.UI.Extensions
{
	internal static class UIExtensions
	{
	}
}
