using System;
using Sh.Utils.Log;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// Player profiles: asked with the caller's callback (with the location changes of a battle,
    /// if any); an owner's profile the server sends on its own makes the location's cached copy
    /// stale.
    /// </summary>
    public static class ProfileCommands
    {
        public static void GetProfile(int characterId, CopiedLocationChanges locationChanges, Action<ProfileData> onGetProfile)
        {
            var request = new ExtendedGameRequest<VisitPlayerRequest>(BaseRequest.Types.Type.GET_PLAYER_PROFILE,
                VisitPlayerRequest.Cmd, new VisitPlayerRequest(characterId, locationChanges));
            request.SetCustomCompleteDelegate(PlayerProfileResponse.Cmd, response => onGetProfile(new ProfileData(response)),
                error => Logger.Warning("ProfileCommands.GetProfile: " + error),
                response => Logger.Warning("ProfileCommands.GetProfile unexpected response: " + response.Type));
            ServerConnector.Instance.Send(request);
        }

        public static void ProcessProfile(BaseResponse response)
        {
            PlayerProfileResponse profile = response.GetExtension(PlayerProfileResponse.Cmd);
            if (Game.LocationExists() && profile.CharacterWithClanInfo != null && profile.CharacterWithClanInfo.Character.Id == Game.Id)
            {
                Game.Instance.Location.ClearOwnerProfileInfo();
            }
        }
    }
}
