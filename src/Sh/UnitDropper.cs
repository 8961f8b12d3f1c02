using UnityEngine;

namespace Sh
{
	using Sh.Rooms;
	using Sh.Settings;
	using Sh.UnityUI;
	using Sh.UnityUI.GuiSystem;
	using Sh.UnityUI.Screens;
	using Sh.Units;
	using Sh.Utils.Log;

    public static class UnitDropper
    {
        /// <summary>
        /// At this throne grade or above, training is judged by elapsed time instead of progress.
        /// </summary>
        private const int AskAboutContinueTrainingThroneGrade = 8;

        /// <summary>
        /// Игрок можеть отозвать юнита во время тренировки только в случае,
        /// если у него не разблокированы тренировки, которые проходят быстрее чем 6 часов.
        /// Т.е. встанет вопрос о прерывании тренировки только в случае если
        /// у него нет разблокированных комбинаций, которые могут быть закончены быстрее чем за 6 часов.
        /// В остальных случаях вопрос стоит перед тем, как тренировка завершается наполовину.
        /// Т.е. обычный игрок сможет отозвать юнита лишь однажды во время тренировки.
        /// </summary>
        private const int AskAboutContinueTrainingTime = 6 * 3600;

        /// <summary>
        /// Условно первые пол тренировки - юнит еще не обучен полностью.
        /// Игрок должен предупредить, перед тем как прервать процесс.
        /// </summary>
        private const float AskAboutContinueTrainingProgress = 0.5f;

        /// <summary>
        /// Условно первые пол беременности и условно первые пол сна - юнит еще не назначен производителем.
        /// Игрок должен предупредить, перед тем как прервать процесс.
        /// </summary>
        private const float AskAboutContinueBreedingProgress = 0.5f;

        /// <summary>
        /// Shows the player a message for every refusal except a null unit, which fails silently.
        /// </summary>
        internal static bool CanDrop(Unit unit, RoomBase targetRoomObject)
        {
	        if (unit == null)
	        {
				return false;
	        }

            //target room не найден
            if (targetRoomObject == null)
            {
                CantPlaceOperator(Localization.Get("LID.Units.Move.Failed.RoomNotSelected"));

                return false;
            }

            //укладываем в спячку только если есть свободное для этого место
            if (unit.InQueue && !Game.Instance.Location.UnitsCounter.HasEnoughPlaceForNewUnit())
            {
                CantPlaceOperator(Localization.Get("LID.Units.Move.Failed.NoLivingSpace"));

                return false;
            }

            //оператор не пускает детей
            if (unit.IsChild())
            {
                CantPlaceOperator(Localization.Get("LID.Units.Move.Failed.Children"));

                return false;
            }

            //не пускаем никого в лифт
            if (targetRoomObject.Room.Type == Sh.Settings.Room.Types.Type.ELEVATOR)
            {
                CantPlaceOperator(Localization.Get("LID.Units.Move.Failed.Staircase"));

                return false;
            }

            //не пускаем беременных в казарму
            if (targetRoomObject.Room.Type == Sh.Settings.Room.Types.Type.BARRACKS && unit.IsPregnant())
            {
                CantPlaceOperator(Localization.Get("LID.Units.Move.Failed.PregnantInBarracks"));

                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true only when a Yes/No dialog was shown. onAskResult then runs later with the
        /// answer. When it returns false, the caller has to proceed on its own.
        /// </summary>
        internal static bool TryAskContinueTraining(Unit unit, System.Action<bool> onAskResult, string infoLid = "LID.TrainRoom.Remove.Notification")
        {
			// Only units working in a training room qualify.
			if (unit == null || unit.GetWorker() == null || !unit.GetWorker().CurrentWorkingRoom || unit.GetWorker().CurrentWorkingRoom.Room.Type != Sh.Settings.Room.Types.Type.TRAINING)
            {
                return false;
            }

            // Assumes the location always has a throne room. GetRoomByType's result is
            // dereferenced without a check.
            if (Game.Instance.Location.Rooms.GetRoomByType(Sh.Settings.Room.Types.Type.THRONE).Room.Grade >= AskAboutContinueTrainingThroneGrade)
            {
                // With grade 8 or higher, the question is asked only once training has run for at
                // least 6 hours. Below grade 8 it is asked only from half progress (0.5) on.
                if (GameTime.ServerTime - unit.TrainInfo.GetTrainStartTime() < AskAboutContinueTrainingTime)//last time in training < 6 hour
                {
                    return false;//можно резко достать
                }
            }
            else
            {
                if (unit.TrainInfo.CalculateTrainingProgress() < AskAboutContinueTrainingProgress)
                {
                    return false;
                }
            }

            // Inactive units are never asked about, whatever their progress.
            if (unit.IsInactive())
            {
                return false;
            }

            var dialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
            dialog.InitYesNoDialog(Localization.Get("LID.Attention"), Localization.Get(infoLid), Localization.Get("LID.Yes"), Localization.Get("LID.No"));
            // A No answer passes false, which the callbacks in TryDrop treat as a cancel.
            dialog.OnYesNo += onAskResult;

            return true;
        }

        internal static bool TryAskContinueProcessInRoom(Unit unit, System.Action<bool> onAskResult)
        {
            // Training is checked first. If it shows a dialog, no breeding dialog is shown for the
            // same unit.
            return TryAskContinueTraining(unit, onAskResult)
                   || TryAskContinueBreeding(unit, onAskResult);
        }

        internal static bool TryAskContinueBreeding(Unit unit, System.Action<bool> onAskResult, string infoLid = "LID.LivingRoom.Remove.Notification")
        {
            if (unit == null || unit.GetWorker() == null || !unit.GetWorker().CurrentWorkingRoom || unit.GetWorker().CurrentWorkingRoom.Room.Type != Sh.Settings.Room.Types.Type.LIVING_ROOM)
            {
                return false;
            }

            var room = unit.GetWorker().CurrentWorkingRoom.GetRoom().GetLivingRoom();
            // Only breeders are asked about. Other occupants of the living room can be moved
            // freely.
            if (!room || !room.IsBreeder(unit))
            {
                return false;
            }

            var breedersPair = room.GetBreedersByUnit(unit);
            // A missing pair, or a pair under half progress, is moved without a question.
            if(breedersPair == null || breedersPair.GetProgress() < AskAboutContinueBreedingProgress)
            {
                return false;
            }

            var dialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
            dialog.InitYesNoDialog(Localization.Get("LID.Attention"), Localization.Get(infoLid), Localization.Get("LID.Yes"), Localization.Get("LID.No"));
            dialog.OnYesNo += onAskResult;

            return true;
        }

        internal static void TryDrop(Unit unit, Vector3 touchWorldPosition)
        {
            // The target room is looked up again inside the callbacks, because they may run later,
            // after a dialog answer.
            var targetRoomObject = Game.Instance.Location.Rooms.GetInPosition(touchWorldPosition);

            if (!CanDrop(unit, targetRoomObject))
            {
                return;
            }

			//ни чего не делаем возвращаемся на место, если юнит бросается в туже комнату
	        if (targetRoomObject.GetWorkers() != null && targetRoomObject.GetWorkers().Contains(unit.Id))
			{
				return;
			}

            if(!Sh.Main.Instance.Session.Tutorial.CanDropUnitInRoom(unit, targetRoomObject))
            {
                CantPlaceOperator(Localization.Get("LID.Units.Move.Failed.Tutorial"));
                return;
            }

            // Runs at once with true when no dialog is needed. Otherwise it runs with the player's
            // answer about the dragged unit.
            System.Action<bool> onAskResult = (draggedUnitMoveNeeded) => 
            {
                if (!draggedUnitMoveNeeded)
                {
                    return;
                }

                if (CanPlaceWorker(targetRoomObject, unit.Id))
                {
                    var targetRoom = Game.Instance.Location.Rooms.GetInPosition(touchWorldPosition);
                    // For a full room, the worker that PlaceWorkerOperator will push out is found
                    // the same way, by GetLeastAppropriateWorker with the dragged unit's previous
                    // room. The player is asked about that worker before the move.
                    if (targetRoom != null && targetRoom.GetWorkers().Full())
                    {
                        var prevWorkRoom = unit.GetWorker().CurrentWorkingRoom ? unit.GetWorker().CurrentWorkingRoom.GetRoom() : null;

                        var unitToLeave = targetRoom.GetWorkers().GetLeastAppropriateWorker(unit, prevWorkRoom);
                        // If this dialog is shown, placement waits for its Yes. A No leaves
                        // everyone where they are.
                        var isAskedAboutRemoveRequired = TryAskContinueProcessInRoom(unitToLeave, delegate(bool interactedUnitMoveNeeded)
                        {
                            if (!interactedUnitMoveNeeded)
                            {
                                return;
                            }

                            PlaceWorkerOperator(unit, touchWorldPosition);
                        });

                        if (isAskedAboutRemoveRequired)
                        {
                            return;
                        }
                    }
                    
                    PlaceWorkerOperator(unit, touchWorldPosition);
                }
                else
                {
                    // A queued unit that cannot be placed simply stays in the queue.
                    if (unit.InQueue)
                    {
                        //НЕ ВЫЗЫВАТЬ СОП ИЗ-ЗА ЭТОГО ПРИ НЕПРАВЫЛЬНОМ ОРИЕНТИРОВАНИИ НА ЭКРАНЕ
                        //Error in drop with in queue unit that can't be moved! Seems for now it's opposite screen orientation issue.
                        return;
                    }

                    //если вернули рабочего со входом по клику
                    UnEmployOperator(unit);
                }
            };

            // Asks about breaking off the dragged unit's own training or breeding before anything
            // is moved.
            var isAskedAboutMoveRequired = TryAskContinueProcessInRoom(unit, onAskResult);
	        if (isAskedAboutMoveRequired)
	        {
				return;
	        }

            onAskResult(true);
        }

        private static bool CanPlaceWorker(RoomBase room, int unitId)
        {
	        var worker = room.GetWorkers();

			// Rooms without a worker component never accept workers.
			if (!worker)
			{
				return false;
			}

			var roomSetting = worker.Room;

            // A room setting without a max worker count is treated as unable to take workers, and
            // an error is logged.
            if (!roomSetting.HasMaxWorkers)
            {
                Logger.Error("HasMaxWorkers nod defined in article.");

                return false;
            }

            if (worker.Contains(unitId))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Отправляет юнита в командою
        /// </summary>
        /// <param name="unit">Юнит</param>
        private static void UnEmployOperator(Unit unit)
        {
            if (unit.InQueue)
            {
                // The unit is taken out of the queue before it loses its job, so it ends up as a
                // free resident.
                Game.Instance.Location.Units.TakeFromQueue(unit);
            }

            unit.GetWorker().RemoveFromWork();

            // The unit is lifted by 0.2 and given a random depth, so it does not overlap the
            // others.
            unit.transform.position = new Vector3(unit.transform.position.x, unit.transform.position.y + 0.2f, UnitsManager.GetRandomUnitZ());
        }

        private static void CantPlaceOperator(string reason)
        {
            //Не дропай юнита если ты его не можешь положить
            Main.Instance.GuiManager.ShowMessage(reason);
        }

        /// <summary>
        /// Устраивает юнита на работу.
        /// </summary>
        /// <param name="unit">Юнит.</param>
        private static void PlaceWorkerOperator(Unit unit, Vector3 currentPosition)
        {
            // The unit is taken out of the queue before assignment, so it does not stay both
            // queued and working.
            if (unit.InQueue)
            {
                Game.Instance.Location.Units.TakeFromQueue(unit);
            }

            unit.ShowWeapon = false;
            
            var fromWorkingRoom = unit.GetWorker().CurrentWorkingRoom;
            var fromWorkingRoomObject = fromWorkingRoom == null ? null : fromWorkingRoom.GetRoom();
            var toWorkingRoom = Game.Instance.Location.Rooms.GetInPosition(currentPosition);

            //есть кем-то занятый рабочий?
            if (toWorkingRoom.GetWorkers().Full())
            {
                // The first room passed is the full room being entered. The second is the new
                // unit's previous room, which is null when it had none.
                RemoveMostUselessWorker(unit, toWorkingRoom, fromWorkingRoomObject);
            }          
     
            // Assigned only after a slot has been freed, so the count never exceeds the room's
            // maximum.
            unit.GetWorker().AssignNewWork(toWorkingRoom.GetWorkers());

            Game.Instance.Location.UnitsSounds.TryPlaySound(UnitSoundType.AssignToWork, DataHelper.GetSoundsSettings().AssignToWorkSoundsList, unit.Sex);
            
            unit.ShowRandomPhrase();
        }                

        private static void RemoveMostUselessWorker(Unit newUnit, RoomBase fromWorkingRoom, RoomBase toWorkingRoom)
        {
            // Here fromWorkingRoom is the full destination and toWorkingRoom is the new unit's old
            // room.
            var leaveUnit = fromWorkingRoom.GetWorkers().GetLeastAppropriateWorker(newUnit, toWorkingRoom);
            // The displaced worker is sent to the new unit's old room when possible. When there is
            // no old room, or the worker is pregnant and that room is a barracks, it is simply
            // unemployed.
            if (toWorkingRoom == null || UnitCantGoToRoom(leaveUnit, toWorkingRoom))
            {
                leaveUnit.GetWorker().RemoveFromWork();
            }
            else
            {
                // The new unit leaves its old job first, so its slot is free for the worker it
                // displaces.
                newUnit.GetWorker().RemoveFromWork();
                leaveUnit.GetWorker().AssignNewWork(toWorkingRoom.GetWorkers());
            }

            leaveUnit.ShowWeapon = false;
        }

        private static bool UnitCantGoToRoom(Unit unit, RoomBase room)
        {
            return unit.IsPregnant() && room.Room.Type == Sh.Settings.Room.Types.Type.BARRACKS;
        }
    }
}
