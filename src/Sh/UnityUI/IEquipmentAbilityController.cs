/*
 * Builds equipment ability views in a container using a given description factory.
 */
using UnityEngine;

namespace Sh.UnityUI
{
    public interface IEquipmentAbilityController
    {
        void InitView(UI.IAbilityDescriptionFactory abilityDescriptionFactory, RectTransform container);
    }
}
