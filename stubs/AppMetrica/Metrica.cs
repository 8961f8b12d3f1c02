// Stand-in for the AppMetrica analytics SDK (not the real product): the game's files name its
// namespace but call nothing of it; this marker only lets that using line resolve.
namespace Metrica.Common
{
	internal static class AppMetrica
	{
	}
}
