/*
 * A full-screen dialog for an arsenal room where the player picks a defence type, picks one of its
 * subtypes, and starts or speeds up that type's upgrade. Init subscribes to the room's upgrade
 * event and fills the type buttons. It then selects either a requested subtype or the type saved
 * per room in account-dependent storage. SelectDefenceType passes the chosen type to the info,
 * upgrades and subtypes blocks. A room upgrade re-runs Init, and Init calls Clear first, so
 * handlers never stack. The location's defences are hidden while the dialog is open, and Hide or
 * OnDestroy shows them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Defence;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;
using Log = Sh.Utils.Log;

namespace Sh.UnityUI.Defence
{
  public class ArsenalDialog : BaseDialog
  {
    [SerializeField]
    private DefenceUITypeButtons _defenceTypeButtons;
    [SerializeField]
    private DefenceUITypeInfoBlock _defenceTypeInfo;
    [SerializeField]
    private DefenceUIUpgradesBlock _upgradesBlock;
    [SerializeField]
    private DefenceUISubtypesBlock _subtypes;
    private ArsenalRoom _room;
    private IDefenceTypeRecord _selectedDefenceType;

    protected void Awake()
    {
      // Attaches resource bars for the location's own resources. Diamonds move to the first grid,
      // the grid shifts 20 units left, and hints are turned off.
      FullScreenResources fullScreenResources = Main.Instance.AddResourceProgressBarsTo(this.transform, Game.Instance.Location.OurResources, this.ShouldHaveHorizontalScreenSafeFields());
      fullScreenResources.MoveDiamondsToFirstGrid();
      fullScreenResources.SetGridAnchoredPositionX(-20f);
      fullScreenResources.DisableHints();
    }

    public void Init(ArsenalRoom room, IDefenceSubtypeRecord defenceToSelect = null)
    {
      // Game.Instance is compared with Unity's null, so a destroyed instance is skipped as well.
      if (Game.Instance != (UnityEngine.Object) null)
        Game.Instance.Location.Defences.SetTemporaryHidden(true);
      this.Clear();
      this._room = room;
      this._room.OnRoomUpgraded += new VoidDelegate(this.OnRoomUpgraded);
      this._room.AutoselectUnlockedDefences();
      this._defenceTypeButtons.Init(this._room, (Action<int>) (defenceTypeId =>
      {
        // Clicking the type that is already selected only refreshes the upgrades block; clicking
        // another type runs full selection.
        if (this._selectedDefenceType != null && this._selectedDefenceType.Id == defenceTypeId)
          this._upgradesBlock.Init(this._room, this._selectedDefenceType, new Action<bool>(this._subtypes.SetUpgradeState));
        else
          this.SelectDefenceType(defenceTypeId);
      }));
      if (defenceToSelect != null)
      {
        // The type is selected first because SelectDefenceSubtype searches _selectedDefenceType.
        this.SelectDefenceType(defenceToSelect.Type.Id);
        this.SelectDefenceSubtype(defenceToSelect.Id);
      }
      else
        this.SelectLastClass();
    }

    private void SelectDefenceSubtype(int subtypeId)
    {
      IDefenceSubtypeRecord availableRecord = this._selectedDefenceType.GetSybTypes().FirstOrDefault<IDefenceSubtypeRecord>((Func<IDefenceSubtypeRecord, bool>) (record => record.Id == subtypeId));
      // If the subtype is not in the selected type, the subtypes block shows as unavailable with
      // empty text and an error is logged.
      if (availableRecord == null)
      {
        this._subtypes.SetUnavailable(string.Empty, (IDefenceSubtypeRecord) null);
        Log.Logger.Error("SelectDefenceSubtype no subtype " + subtypeId + " in selected type");
      }
      else
      {
        this._subtypes.SetAvailable();
        this._subtypes.Select(availableRecord);
      }
    }

    private void SelectLastClass()
    {
      IEnumerable<IDefenceTypeRecord> defenceTypes = this._room.GetDefenceTypes();
      // A room without types leaves nothing selected.
      if (!defenceTypes.Any<IDefenceTypeRecord>())
        return;
      // The default is -1 when nothing is saved. Any id that is not among the room's types falls
      // back to the first type button.
      int lastSelected = SharedData.AccountDependent.LoadInt(this.GetLastSelectedClassKey(), -1);
      if (!defenceTypes.Any<IDefenceTypeRecord>((Func<IDefenceTypeRecord, bool>) (fortificationClass => fortificationClass.Id == lastSelected)))
        lastSelected = this._defenceTypeButtons.GetFirstDefenceType();
      this.SelectDefenceType(lastSelected);
    }

    private void SelectDefenceType(int defenceTypeId)
    {
      this._selectedDefenceType = this._room.GetDefenceType(defenceTypeId);
      // Every selection is saved, so reopening this room's dialog restores it.
      SharedData.AccountDependent.SaveInt(this.GetLastSelectedClassKey(), defenceTypeId);
      this._defenceTypeButtons.DisplaySelected(defenceTypeId);
      this._defenceTypeInfo.Init(this._selectedDefenceType);
      this._upgradesBlock.Init(this._room, this._selectedDefenceType, new Action<bool>(this._subtypes.SetUpgradeState));
      // Unlocked types show their selected subtype, or their first subtype. Locked types show the
      // unlock requirement text and preview the default subtype.
      DefenceRestrictionsHelper.CheckResult checkResult = this._selectedDefenceType.IsUnlocked();
      if (checkResult.Available)
      {
        this._subtypes.SetAvailable();
        this._subtypes.Init(this._selectedDefenceType, this._room, this._selectedDefenceType.GetSelectedSubtype() ?? this._selectedDefenceType.GetSybTypes().FirstOrDefault<IDefenceSubtypeRecord>());
      }
      else
        this._subtypes.SetUnavailable(checkResult.LongDescription, this._selectedDefenceType.GetSybTypes().FirstOrDefault<IDefenceSubtypeRecord>((Func<IDefenceSubtypeRecord, bool>) (record => record.Id == this._selectedDefenceType.Data.DefaultSubtypeId)));
    }

    private string GetLastSelectedClassKey()
    {
      // The key is built per room article id; for example, id 12 gives
      // last_selected_defence_type_12.
      return string.Format("last_selected_defence_type_{0}", this._room.BaseArticle.Id);
    }

    protected void OnDestroy()
    {
      if (Game.Instance != (UnityEngine.Object) null)
        Game.Instance.Location.Defences.SetTemporaryHidden(false);
      this.Clear();
    }

    private void Clear()
    {
      // Unsubscribing before the reference is dropped stops the room from calling back into this
      // dialog afterwards.
      if (this._room != (UnityEngine.Object) null)
      {
        this._room.OnRoomUpgraded -= new VoidDelegate(this.OnRoomUpgraded);
        this._room = null;
      }
      this._defenceTypeInfo.Clear();
      this._subtypes.Clear();
      this._upgradesBlock.Clear();
    }

    private void OnRoomUpgraded()
    {
      // The argument is read before Init's Clear sets _room to null, so the same room is
      // initialised again.
      this.Init(this._room, (IDefenceSubtypeRecord) null);
    }

    public void OnApplyClick()
    {
      string statusMessage;
      // If the restrictions fail, their message is shown; otherwise the room is asked to switch to
      // the subtype.
      if (!this._subtypes.SelectedSubtype.CheckApplyRestrictions(out statusMessage))
      {
        Main.Instance.GuiManager.ShowMessage(statusMessage);
      }
      else
      {
        this._room.TrySelectSubtype(this._subtypes.SelectedSubtype.Id);
      }
    }

    public void OnGoToUpgradeClick()
    {
      this._upgradesBlock.GoToUpgrade();
    }

    public void OnBackFromUpgradeClick()
    {
      this._upgradesBlock.BackFromUpgrade();
    }

    public void OnInstantUpgradeClick()
    {
      this._room.InstantUpgrade(this._selectedDefenceType.Id);
    }

    public void OnStartUpgradeClick()
    {
      this._room.TryStartUpgrade(this._selectedDefenceType.Id);
    }

    public void OnForceUpgradeClick()
    {
      this._room.TryForceUpgrade(this._selectedDefenceType.Id);
    }

    protected void Update()
    {
      // The upgrades block is ticked every frame through this dialog.
      this._upgradesBlock.Update();
    }

    public override void Hide(bool immediate = false)
    {
      // Defences are unhidden on Hide as well as in OnDestroy, so either path restores them.
      if (Game.Instance != (UnityEngine.Object) null)
        Game.Instance.Location.Defences.SetTemporaryHidden(false);
      base.Hide(immediate);
    }

    public override bool ShouldCloseChat()
    {
      return true;
    }

    public override bool ShouldBeClosedByClickOutside()
    {
      return false;
    }
  }
}
