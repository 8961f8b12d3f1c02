/*
 * Exposes two inspector-assigned ability description factories, a default one and a mercenary one,
 * through the container interface; each getter returns its serialized field as is.
 */
using UnityEngine;

namespace Sh.UI
{
    public class AbilityDescriptionFactoryContainer : MonoBehaviour, IAbilityDescriptionFactoryContainer
    {
        [SerializeField] private DefaultAbilityDescriptionFactory _defaultFactory;
        [SerializeField] private MercenaryAbilityDescriptionFactory _mercenaryFactory;

        public IAbilityDescriptionFactory GetDefaultFactory()
        {
            return _defaultFactory;
        }

        public IAbilityDescriptionFactory GetMercenaryFactory()
        {
            return _mercenaryFactory;
        }
    }
}
