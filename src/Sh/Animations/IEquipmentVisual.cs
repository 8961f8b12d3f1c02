using System.Collections.Generic;
using UnityEngine;

namespace Sh.Animations
{
    /// <summary>
    /// What an item puts on a unit's skeleton: its skins, an optional skin colour and the suffix of
    /// the weapon animations it brings.
    /// </summary>
    public interface IEquipmentVisual
    {
        Settings.EquipmentType GetEquipmentType();

        IList<string> GetSkins();

        bool HasSkinColor();

        Color GetSkinColor();

        string GetWeaponSuffix();
    }
}
