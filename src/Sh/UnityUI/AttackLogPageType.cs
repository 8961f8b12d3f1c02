/*
 * Attack log page choice: Attack is 0 and Defense is 1.
 */
namespace Sh.UnityUI
{
    public enum AttackLogPageType
    {
        Attack,
        Defense
    }
}
