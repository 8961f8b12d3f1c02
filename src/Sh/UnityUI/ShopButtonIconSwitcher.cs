/*
 * Swaps the shop button icon to an animal sprite, on a timed schedule, to advertise animal goods
 * to players who own no animal yet. Timestamps are server times stored in account-dependent
 * SharedData: one when an animal good was first seen, and one when the current display cycle
 * began. Advertising stops for good once FullDisplayPeriod has passed since first sight. Within
 * that window the icon shows for ShowIconPeriod, stays hidden, and comes back after ShowIconPeriod
 * plus DoNotShowIconPeriod, which starts a new cycle. While the animal icon is up, adding an
 * animal re-evaluates it, and that switches it back to the default sprite.
 */
using System;
using System.Linq;
using Sh.Animals;
using Sh.UnityUI;
using Sh.UnityUI.Screens;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI
{
   public class ShopButtonIconSwitcher : MonoBehaviour
   {
      [SerializeField]
      private Image _icon;

      [SerializeField]
      private Sprite _defaultSprite;
      
      [SerializeField]
      private Sprite _animalSprite;

      /// <summary>
      /// Stores the server time at which an animal shop good was first seen; it is written once and
      /// never overwritten.
      /// </summary>
      private const string FirstSeenAnimalKey = "ShopButtonIconSwitcher.FirstSeenAnimalKey";
      /// <summary>
      /// Stores the server time at which the current animal-icon cycle started.
      /// </summary>
      private const string LastAnimalIconShownTimestampKey = "ShopButtonIconSwitcher.LastAnimalIconShownTimestampKey";

      private void Start()
      {
         // The first-seen time is recorded before the check, so TimeFromFirstAvailableAnimal
         // measures from a stored value on this run.
         SaveAvailableAnimalGoodsTimestamp();
         RefreshIcon();
      }

      private void OnEnable()
      {
         // Subscription happens only in the player's own normal location. OnDisable uses the same
         // condition, so both sides add and remove the same handler.
         if (!Game.IsOurNormalLocation())
         {
            return;
         }

         Game.Instance.Location.Animals.AnimalAdded += OnAnimalAdded;
         RefreshIconIfExists();
      }

      private void OnDisable()
      {
         if (!Game.IsOurNormalLocation())
         {
            return;
         }

         Game.Instance.Location.Animals.AnimalAdded -= OnAnimalAdded;
      }

      private void OnAnimalAdded(Animal obj)
      {
         RefreshIconIfExists();
      }

      /// <summary>
      /// Re-evaluates only while the animal sprite is up. Since owning any animal makes
      /// ShouldDisplayAnimal false, this is what turns the icon back after an animal is added.
      /// </summary>
      private void RefreshIconIfExists()
      {
         if (IsAnimalIconDisplayed())
         {
            RefreshIcon();
         }
      }

      private void RefreshIcon()
      {
         bool shouldDisplayAnimal = ShouldDisplayAnimal();
         _icon.sprite = shouldDisplayAnimal ? _animalSprite : _defaultSprite;

         if (shouldDisplayAnimal)
         {
            SaveIconShownTimestamp();
         }
      }

      private bool ShouldDisplayAnimal()
      {
         if (!DataHelper.GlobalSettings.HasShopButtonAnimalIcon)
         {
            Logger.Warning("ShopButtonIconSwitcher.RefreshIcon no ShopButtonAnimalIcon settings");
            return false;
         }
         
         if (Game.IsNotOurNormalLocation())
         {
            return false;
         }

         if (Game.Instance.Location.Rooms.GetThroneRoomGrade() < DataHelper.GlobalSettings.ShopButtonAnimalIcon.ShowAnimalOnButtonLevel)
         {
            return false;
         }

         if (Game.Instance.Location.Animals.GetAll().Any())
         {
            return false;
         }

         if (!HasAnimalShopGood())
         {
            return false;
         }

         // The lifetime check comes before the cycle checks, so once FullDisplayPeriod has passed,
         // no later cycle can show the icon again.
         if (TimeFromFirstAvailableAnimal() >= GetFullDisplayPeriod())
         {
            return false;
         }

         if (!AnimalIconWasShown())
         {
            return true;
         }

         // Example with ShowIconPeriod 3600 and DoNotShowIconPeriod 7200: 1000 seconds after the
         // cycle start it still shows, at 5000 it hides, and above 10800 it shows again; exactly
         // 10800 still hides.
         return ShouldContinueShowAnimalIcon() || ShouldShowAnimalIconAgain();
      }

      private void SaveAvailableAnimalGoodsTimestamp()
      {
         if (SharedData.AccountDependent.Contains(FirstSeenAnimalKey))
         {
            return;
         }

         if (HasAnimalShopGood())
         {
            // Only written when an animal good is visible, so a player who has never seen one
            // keeps no timestamp.
            SharedData.AccountDependent.SaveInt(FirstSeenAnimalKey, GameTime.ServerTime);
         }
      }

      public static bool HasAnimalShopGood()
      {
         return ShopManager.GetShop<NormalShop>().GetAllVisibleGoods().Any(entity => entity is AnimalGoodEntity);
      }

      private void SaveIconShownTimestamp()
      {
         // Writes only for a first display or when a new cycle starts. While a cycle continues,
         // its start time stays fixed, so ShowIconPeriod is measured from the cycle's beginning.
         if (!AnimalIconWasShown() || ShouldShowAnimalIconAgain())
         {
            SharedData.AccountDependent.SaveInt(LastAnimalIconShownTimestampKey, GameTime.ServerTime);
         }
      }

      private static int TimeFromFirstAvailableAnimal()
      {
         // With no stored first-seen time, the current server time is used as the default, which
         // makes the elapsed time 0.
         int firstCheckTimestamp = SharedData.AccountDependent.LoadInt(FirstSeenAnimalKey, GameTime.ServerTime);
         return GameTime.ServerTime - firstCheckTimestamp;
      }

      private static bool AnimalIconWasShown()
      {
         return SharedData.AccountDependent.Contains(LastAnimalIconShownTimestampKey);
      }

      private bool ShouldContinueShowAnimalIcon()
      {
         // The missing-key default of 0 never matters here, because AnimalIconWasShown is checked
         // first.
         return AnimalIconWasShown() && GameTime.ServerTime - SharedData.AccountDependent.LoadInt(LastAnimalIconShownTimestampKey, 0) < GetShowIconPeriod();
      }

      private bool ShouldShowAnimalIconAgain()
      {
         return AnimalIconWasShown() && GameTime.ServerTime - SharedData.AccountDependent.LoadInt(LastAnimalIconShownTimestampKey, 0) > GetShowIconPeriod() + GetDoNotShowIconPeriod();
      }

      private static int GetFullDisplayPeriod()
      {
         return DataHelper.GlobalSettings.ShopButtonAnimalIcon.FullDisplayPeriod;
      }

      private static int GetShowIconPeriod()
      {
         return DataHelper.GlobalSettings.ShopButtonAnimalIcon.ShowIconPeriod;
      }

      private static int GetDoNotShowIconPeriod()
      {
         return DataHelper.GlobalSettings.ShopButtonAnimalIcon.DoNotShowIconPeriod;
      }

      private bool IsAnimalIconDisplayed()
      {
         // The sprite itself serves as the display state; nothing else records whether the animal
         // icon is showing.
         return _icon.sprite == _animalSprite;
      }
   }
}
