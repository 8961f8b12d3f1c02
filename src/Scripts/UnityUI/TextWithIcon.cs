using UnityEngine.UI;

namespace Scripts.UnityUI
{
    /// <summary>
    /// A text label whose string may carry inline icon tags; the label holds the string as given.
    /// </summary>
    public class TextWithIcon : Text
    {
    }
}
