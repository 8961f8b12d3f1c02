namespace Sh.UnityUI
{
    /// <summary>
    /// Content of an anchored UI object that the object shows or hides as its anchor comes into or
    /// leaves the visible part of the location.
    /// </summary>
    public interface IVisibleAnchorUIContent
    {
        void SetVisible(bool visible);
    }
}
