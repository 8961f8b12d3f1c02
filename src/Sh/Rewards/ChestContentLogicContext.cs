/*
 * Options for chest content processing: ForceShowRunes starts true and SkipResrictionsCheck starts
 * false. Default is one shared instance, so changing its properties affects every caller that
 * passes it.
 */
namespace Sh.Rewards
{
    public class ChestContentLogicContext
    {
        public static readonly ChestContentLogicContext Default = new ChestContentLogicContext();

        public ChestContentLogicContext()
        {
            ForceShowRunes = true;
        }

        public bool SkipResrictionsCheck { get; set; }
        public bool ForceShowRunes { get; set; }

        private ChestContentLogicContext Clone()
        {
            var clone = new ChestContentLogicContext();
            clone.SkipResrictionsCheck = SkipResrictionsCheck;
            clone.ForceShowRunes = ForceShowRunes;
            return clone;
        }
    }
}
