/*
 * Server answers are unpacked here and forwarded item by item to the session's offers, while
 * requests go straight to the server connector. SelectReward is the one request whose outcome a
 * caller can observe, through an optional callback.
 */
using System;

namespace Sh.ServerInteraction
{
	/// <summary>
	/// The offer requests the client sends, and the handlers that take the server's offer changes
	/// into the session's offers.
	/// </summary>
	public static class OfferCommands
	{
		public static void ProcessOfferChanges(BaseResponse response)
		{
			var changes = response.GetExtension(OfferChangesResponse.Cmd);
			// New offers are handled before the ids of disabled offers, and either list may be
			// empty.
			foreach (var offerState in changes.NewOffersList)
			{
				Main.Instance.Session.Offers.ProcessNewOfferFromServer(offerState);
			}

			foreach (var offerId in changes.DisabledOfferIdsList)
			{
				Main.Instance.Session.Offers.ProcessOfferEndedFromServer(offerId);
			}
		}

		public static void ProcessApllyFailed(BaseResponse response)
		{
			Main.Instance.Session.Offers.ProcessOfferApplyFailed(response.GetExtension(OfferApplicationFailedResponse.Cmd).OfferId);
		}

		public static void CompleteOffer(int offerId)
		{
			ServerConnector.Instance.Send(new ExtendedGameRequest<CompleteOfferRequest>(BaseRequest.Types.Type.COMPLETE_OFFER,
				CompleteOfferRequest.Cmd, new CompleteOfferRequest(offerId)));
		}

		public static void SelectReward(int offerId, int rewardIndex, Action<BaseResponse> onResult)
		{
			var request = new ExtendedGameRequest<SelectOfferRewardRequest>(BaseRequest.Types.Type.SELECT_OFFER_REWARD,
				SelectOfferRewardRequest.Cmd, new SelectOfferRewardRequest(offerId, rewardIndex));
			if (onResult != null)
			{
				// Any response reaches onResult, and errors go to an empty delegate. A null
				// onResult means no delegate is set at all.
				request.SetAnyResponseCompleteDelegate(onResult, error => { });
			}

			ServerConnector.Instance.Send(request);
		}
	}
}
