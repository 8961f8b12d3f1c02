/*
 * Chooses the location factory that matches a server response's type and hands each one the shared
 * screen manager. The four cases are the player's own location, a visited one, a scouted one and a
 * revenge scout. Any other response type throws.
 */
using System;
using Sh.Defence;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Tutorial;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.Utils;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
    public class LocationFactory
    {
        private readonly IMutableScreenManager _screenManager;

        public LocationFactory(IMutableScreenManager screenManager)
        {
            _screenManager = screenManager;
        }

        public ILocationFactory CreateFactory(BaseResponse locationResponse)
        {
            switch (locationResponse.Type)
            {
                case BaseResponse.Types.Type.LOCATION:
                    return new OurNormalLocationFactory(_screenManager);
                case BaseResponse.Types.Type.VISIT_PLAYER:
                    return new VisitedLocationFactory(_screenManager);
                case BaseResponse.Types.Type.SCOUT_PLAYER:
                    return new ScoutedLocationFactory(_screenManager);
                case BaseResponse.Types.Type.SCOUT_REVENGE_RESPONSE:
                    return new RevengedLocationFactory(_screenManager);
                default:
                    throw new Exception("Unknown response type");
            }
        }
    }
}
