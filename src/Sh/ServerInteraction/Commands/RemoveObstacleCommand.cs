/*
 * Static helpers that send obstacle-removal requests to the server and apply the reply. Each send
 * reads the Id of the ObstacleBase component on the given object and wraps it in a typed request.
 * The same Send path serves both starting and completing a removal. Handle looks the obstacle up
 * by the reply's id and passes the rewards to its RemoveStateHolder.
 */
using System;
using Sh.Location;
using Sh.Settings;
using Sh.Utils;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.ServerInteraction.Commands
{
	public static class RemoveObstacleCommand
	{
		public static void SendForce(GameObject room, int diamondsToForce)
		{
			ObstacleBase obstacle = room.GetComponent<ObstacleBase>();

			// Sends FORCE_REMOVE with the obstacle id and the diamond amount.
			var request = new ExtendedGameRequest<ForceEntryRequest>(BaseRequest.Types.Type.FORCE_REMOVE,
				ForceEntryRequest.Cmd, new ForceEntryRequest(obstacle.Id, diamondsToForce));

			ServerConnector.Instance.Send(request);
		}

		public static void Send(GameObject obstacle)
		{
			Send(obstacle, BaseRequest.Types.Type.REMOVE_OBSTACLE);
		}

		public static void Send(GameObject obstacle, BaseRequest.Types.Type type)
		{
			ObstacleBase obs = obstacle.GetComponent<ObstacleBase>();
			var request = new ExtendedGameRequest<ProcessObstacleRequest>(type, ProcessObstacleRequest.Cmd,
				new ProcessObstacleRequest(obs.Id));

			ServerConnector.Instance.Send(request);
		}

		public static void Handle(BaseResponse response)
		{
			RemoveObstacleResponse removeObstacleResponse =
				response.GetExtension<RemoveObstacleResponse>(RemoveObstacleResponse.Cmd);
			// Replies that arrive with no active game, or for an obstacle no longer in the
			// location, are dropped.
			if (Game.Instance == null)
			{
				return;
			}

			GameObject obstacleObject = Game.Instance.Location.Obstacles.GetById(removeObstacleResponse.ObstacleId);
			if (obstacleObject == null)
			{
				return;
			}
			
			RemoveStateHolder stateHolder = obstacleObject.GetComponent<RemoveStateHolder>();
			stateHolder.SetRewards(removeObstacleResponse.RewardsList);
		}

		public static void CompleteRemoving(GameObject obstacle)
		{
			Send(obstacle, BaseRequest.Types.Type.REMOVING_OBSTACLE_COMPLETE);
		}
	}
}
