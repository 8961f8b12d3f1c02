/*
 * Tells whether a lottery prize gives a Reward or an equipment template.
 */
namespace Sh.Lottery
{
    public enum LotteryPrizeType
    {
        Reward,
        Template,
    }
}
