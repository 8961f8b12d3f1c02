/*
 * Sets a UI Text's font size from the chosen enum member, multiplied by a static scale shared by
 * every instance, on Awake and whenever the inspector value changes. Changing scale takes effect
 * only on the next ApplyFontStyle call.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FontResizer : MonoBehaviour
{
    public static float scale = 1f;

    public FontResizer.Style fontStyle;

    public enum Style
    {
        F_4,  F_14,  F_15,  F_16,  F_18,  F_22,  F_24,  F_25,  F_26,  F_27,  F_28,  F_29,  F_30,  F_31,  F_32,  F_33,  F_34,  F_35,  F_36,  F_37,
        F_38,  F_39,  F_40,  F_41,  F_42,  F_43,  F_44,  F_45,  F_46,  F_47,  F_48,  F_49, F_50, F_51, F_52, F_53, F_54, F_55, F_56, F_57, F_58,
        F_59, F_60, F_61, F_62, F_63, F_64, F_65, F_66, F_68, F_69, F_70, F_71, F_72, F_73, F_74, F_75, F_76, 
        F_78, F_80, F_81, F_86, F_90, F_92, F_96, F_100, F_103, F_108, F_115, F_120, F_124, F_132, F_148, F_150, F_190, F_220
    }


    private void Awake()
    {
        this.ApplyFontStyle();
    }


    public void ApplyFontStyle()
    {
        Text component = base.GetComponent<Text>();
        // The member name minus its two-character prefix is the base size: F_24 gives "24", and
        // with scale 1.5 the size becomes 36. Max size follows it, so best fit cannot grow past
        // it.
        string font = this.fontStyle.ToString().Remove(0, 2);
        component.fontSize = Mathf.RoundToInt(int.Parse(font) * scale);
        component.resizeTextMaxSize = component.fontSize;
    }

    private void OnValidate()
    {
        this.ApplyFontStyle();
    }
}
