/*
 * Shows a unit's potential level and lets the player buy the next one. The title and description
 * are looked up by potential id, and one marker is lit per level reached. Init stores the unit and
 * a permission flag from the caller, then Refresh redraws. OnPurchaseClick checks diamonds, sends
 * the buy request, then raises the level and deducts diamonds locally without waiting for a reply,
 * and redraws.
 */
using System.Collections.Generic;
using Sh.Checkers;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Units;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;
using Log = Sh.Utils.Log;

namespace Sh.UnityUI.Dialogs.UnitInfo {

    public class UnitPotentialDialog : BaseDialog {

        [SerializeField]
        private List<PotentialRare> _rareContainer;

        [SerializeField]
        private Text _title;

        [SerializeField]
        private Text _potentialText;

        [SerializeField]
        private GameObject _purchaseBlock;

        [SerializeField]
        private Text _purchaseDiamondsPrice;

        private Unit _unit;
        /// <summary>
        /// Permission from the caller, kept separately from the unit's own ability to grow.
        /// </summary>
        private bool _isCanIncreasePotential;

        /// <summary>
        /// Purchase is offered only when a unit is set, the unit can still grow and the caller
        /// allowed it.
        /// </summary>
        private bool CanIncreasePotential {
            get {
                return _unit != null && _unit.CanIncreasePotential() && _isCanIncreasePotential;
            }
        }

        public void Init( Unit unit, bool isCanIncresePotential ) {
            _unit = unit;
            _isCanIncreasePotential = isCanIncresePotential;
            Refresh();
        }

        private void Refresh() {
            // Assumes Init already set _unit, since there is no null check here.
            int potentialId = _unit.Potential.Id;
            _title.text = Localization.Get( string.Format( "LID.Potential{0}", potentialId ) );
            _potentialText.text = Localization.Get( string.Format( "LID.Potential{0}.Description", potentialId ) );
            for ( int i = 0; i < _rareContainer.Count; i++ ) {
                // Markers light up to the current level, e.g. potentialId 2 enables entries 0 and
                // 1 and disables the rest.
                _rareContainer[i].SetEnabled( i < potentialId );
            }
            _purchaseBlock.SetActive( CanIncreasePotential );
            if ( CanIncreasePotential ) {
                _purchaseDiamondsPrice.text = _unit.GetNextPotential().DiamondCost.ToString();
            }
        }

        public void OnPurchaseClick() {
            if ( _unit == null || !CanIncreasePotential ) {
                Log.Logger.Error( "UnitPotentialDialog.OnPurchaseClick wrong context" );
                return;
            }
            var price = new ResourcesCollection( ResourceType.DIAMOND, _unit.GetNextPotential().DiamondCost );
            CheckerCase checkerCase = CheckerCaseFactory.CreateForHasEnoughResources( price );
            // If diamonds are short, the checker shows its dialog and gets this same handler back
            // as the action to run again; nothing is sent on this call.
            if ( !ComplexChecker.CheckAndShowDialog( checkerCase, OnPurchaseClick ) ) {
                return;
            }

            // The request is built from GetNextPotential before IncreasePotential runs, so it
            // names the level being bought, not the one after it.
            ServerConnector.Instance.Send( new ExtendedGameRequest<BuySettlerStarRequest>(
                BaseRequest.Types.Type.BUY_SETTLER_STAR,
                BuySettlerStarRequest.Cmd,
                new BuySettlerStarRequest( _unit.Id, _unit.GetNextPotential().Id )
            ) );

            _unit.IncreasePotential();
            // Inverting the price turns it into a negative delta, so the diamonds are subtracted
            // from the player's resources.
            Game.Instance.Location.OurResources.DeltaResources( price.Invert() );
            Refresh();
        }

    }

}
