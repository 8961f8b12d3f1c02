// Stand-in for the DOTween tweening library (not the real product): the game's files name its
// namespace but call nothing of it; this marker only lets that using line resolve.
namespace DG.Tweening
{
	internal static class DOTween
	{
	}
}
