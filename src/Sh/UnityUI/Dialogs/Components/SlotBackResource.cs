namespace Sh.UnityUI.Dialogs.Components
{
    /// <summary>
    /// The back sprite of a slot: filled for a reward not yet received, framed for a received one.
    /// </summary>
    public enum SlotBackResource
    {
        Filled,
        Framed,
        NotReceived = Filled,
        Receive = Framed,
    }
}
