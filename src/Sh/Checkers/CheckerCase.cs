/*
 * Holds a list of checkers and registers itself as the owner of each one when constructed. It
 * records in a set which checkers have been marked as checked, so marking the same checker twice
 * changes nothing.
 */
using System.Collections.Generic;

namespace Sh.Checkers
{
    public class CheckerCase
    {
        public IList<BaseSingleChecker> Checkers { get; private set; }
        
        private readonly HashSet<BaseSingleChecker> _alreadyChecked = new HashSet<BaseSingleChecker>();
        
        public CheckerCase(IList<BaseSingleChecker> checkers)
        {
            this.Checkers = checkers;
            foreach (var checker in checkers)
            {
                checker.SetOwnerCheckerCase(this);
            }
        }
        
        public void SetChecked(BaseSingleChecker checker)
        {
            _alreadyChecked.Add(checker);
        }
        
        public bool IsChecked(BaseSingleChecker checker)
        {
            return _alreadyChecked.Contains(checker);
        }
    }
}
