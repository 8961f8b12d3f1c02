namespace Sh.UnityUI
{
    /// <summary>
    /// Tells why the battle can't be sped up yet; its text is laid out in its prefab.
    /// </summary>
    public class SpeedUpButtonTooltip : BaseTooltip
    {
    }
}
