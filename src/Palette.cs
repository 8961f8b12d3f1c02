/*
 * Holds the colour table for the Unity UI. Named hex-string constants at the bottom of the class
 * supply the values, and everything above turns them into Color values through UIUtils.HexToColor.
 * Fixed roles are public static fields in nested structs, so each is parsed once when that
 * struct's statics are initialized rather than on every read. The role enums (Battle, Unit, Text,
 * Button, Background, Elements) get GetColor extension methods that switch on the value and parse
 * the string again on each call. Translucent entries join a six-digit colour constant with a
 * two-digit alpha suffix, and unlisted enum values fall back to black.
 */
using UnityEngine;
using Sh.UI;
using Sh.UnityUI;

#pragma warning disable 1591

/// <summary>
/// Being a static class with `this`-parameter methods lets callers write, for example,
/// Palette.Text.Header.GetColor() directly on an enum value.
/// </summary>
public static class Palette
{
	/// <summary>
	/// These three entries use string literals rather than the named constants, although each
	/// literal equals one of them (YellowMunsell, FreshAir, Rajah), so editing those constants does
	/// not change these fields.
	/// </summary>
	public struct TournamentPlace
	{
		public static Color First  = UIUtils.HexToColor("#E8CF00");
		public static Color Second  = UIUtils.HexToColor("#AAE4FF");
		public static Color Third  = UIUtils.HexToColor("#F8BD63");
	}

	/// <summary>
	/// In this struct and the three rarity structs after it, Legendary and Ancient are built from
	/// the same constant, so they always start out identical.
	/// </summary>
	public struct Rarity
	{
		public static Color Common = UIUtils.HexToColor(TrolleyGreyRed);
		public static Color Uncommon = UIUtils.HexToColor(MiddleGreen2);
		public static Color Rare = UIUtils.HexToColor(SteelBlue2);
		public static Color Epic = UIUtils.HexToColor(Toolbox);
		public static Color Legendary = UIUtils.HexToColor(AlloyOrange);
		public static Color Ancient = UIUtils.HexToColor(AlloyOrange);
	}

	public struct TextRarity
	{
		public static Color Common = UIUtils.HexToColor(Grullo);
		public static Color Uncommon = UIUtils.HexToColor(MediumSeaGreen);
		public static Color Rare = UIUtils.HexToColor(CyanBlueAzure);
		public static Color Epic = UIUtils.HexToColor(RichLavender);
		public static Color Legendary = UIUtils.HexToColor(SpanishOrange);
		public static Color Ancient = UIUtils.HexToColor(SpanishOrange);
	}

	public struct ChestGradientRarity
	{
		public static Color Common = UIUtils.HexToColor(Cinereous);
		public static Color Uncommon = UIUtils.HexToColor(MiddleGreen);
		public static Color Rare = UIUtils.HexToColor(SteelBlue);
		public static Color Epic = UIUtils.HexToColor(DeepLilac);
		public static Color Legendary = UIUtils.HexToColor(SpanishOrange);
		public static Color Ancient = UIUtils.HexToColor(SpanishOrange);
	}

	public struct ChestRewardRarityQuestion
	{
		public static Color Common = UIUtils.HexToColor(Timberwolf);
		public static Color Uncommon = UIUtils.HexToColor(SeaFoamGreen);
		public static Color Rare = UIUtils.HexToColor(LightBlue);
		public static Color Epic = UIUtils.HexToColor(PaleLavender);
		public static Color Legendary = UIUtils.HexToColor(Pearl);
		public static Color Ancient = UIUtils.HexToColor(Pearl);
	}

	public struct BattleColor
	{
		public static Color AllianceHealth = UIUtils.HexToColor(AppleGreen);
		public static Color EnemyHealth = UIUtils.HexToColor(Rufous);
	}

	/// <summary>
	/// The fields are plain mutable statics, so an assignment anywhere in the program changes the
	/// colour seen by every later reader.
	/// </summary>
	public struct Dialog
	{
		/// <summary>
		/// White + AlphaOneThird concatenates to "#FFFFFF5A", an eight-digit string whose last two
		/// digits come from the alpha suffix.
		/// </summary>
		public static Color Background = UIUtils.HexToColor(White + AlphaOneThird);
		public static Color MutedLight = UIUtils.HexToColor(Timberwolf + AlphaSixtyFive);
		public static Color Dark = UIUtils.HexToColor(EerieBlack2 + AlphaSeventy);
		public static Color Darker = UIUtils.HexToColor(EerieBlack2 + AlphaNinetyThree);
		/// <summary>
		/// Built from a Color32 with all four channels zero and converted implicitly to Color, so
		/// it needs no parsing.
		/// </summary>
		public static Color Transparent = new Color32(0, 0, 0, 0);
	}

	public struct UnitWarrior
	{
		public static Color DisabledBack = UIUtils.HexToColor(GraniteGray);
		public static Color DisabledFrame = UIUtils.HexToColor(SonicSilver);
		public static Color LowHealth = UIUtils.HexToColor(Mahogany);
		public static Color ActiveColor = UIUtils.HexToColor(Ochre);
		public static Color HealthBar = UIUtils.HexToColor(AppleGreenLight);
	}

	public struct UnitSlot
	{
		public static Color Background = UIUtils.HexToColor(DavysGray);
		public static Color BackgroundHighlited = UIUtils.HexToColor(TigersEye);
		public static Color ClassIcon = UIUtils.HexToColor(RegistrationBlack);
		public static Color TrainingComplete = UIUtils.HexToColor(DarkMossGreen);
		public static Color AddWorker = UIUtils.HexToColor(CharlestonGreen);
	}

	public struct UpgradeDialog
	{
		public static Color Info = UIUtils.HexToColor(Snow);
		public static Color Warning = UIUtils.HexToColor(CarrotOrange);
		public static Color DisabledButton = UIUtils.HexToColor(SonicSilver); 
	}

	public struct PriceSlot
	{
		public static Color NotEnoughText = UIUtils.HexToColor(Sienna);
	}

	public struct ChildBorn
	{
		public static Color Male = UIUtils.HexToColor(SlateGray);
		public static Color Female = UIUtils.HexToColor(RoseGold);
	}

	public struct SlotBackground
	{
		public static Color DefaultSlot = UIUtils.HexToColor(TitaniumYellow);
		public static Color InventorySlot = UIUtils.HexToColor(Arsenic);
	}

	public struct FriendCarouselBack
	{
		public static Color Player = UIUtils.HexToColor(MaximumGreen);
		public static Color Friend = UIUtils.HexToColor(Arsenic);
		public static Color Sent = UIUtils.HexToColor(SonicSilver);
	}

	public struct LevelBar
	{
		/// <summary>
		/// EerieBlack + AlphaSixtyFive gives "#161616A5"; the other two fields use six-digit
		/// constants with no suffix.
		/// </summary>
		public static Color AtHome = UIUtils.HexToColor(EerieBlack + AlphaSixtyFive);
		public static Color ScoutEnemy = UIUtils.HexToColor(Rosewood);
		public static Color VisitFriend = UIUtils.HexToColor(QuickSilver2);
	}

	public struct AttackLog
	{
		public static Color Win = UIUtils.HexToColor(TitaniumYellow);
		public static Color Defeat = UIUtils.HexToColor(Sinopia);
		/// <summary>
		/// The background variants reuse the foreground constants with AlphaOneThird appended, e.g.
		/// TitaniumYellow gives "#EDDE005A".
		/// </summary>
		public static Color WinBack = UIUtils.HexToColor(TitaniumYellow + AlphaOneThird);
		public static Color DefeatBack = UIUtils.HexToColor(Sinopia + AlphaOneThird);
	}

	/// <summary>
	/// Returns SonicSilver for Default and for any style not listed, and TigersEye for each of the
	/// five other listed styles. A new style value therefore gets the default frame until a case is
	/// added, and each call parses the string again.
	/// </summary>
	public static Color TaggedFrameColor(StyleType teggedStyle)
	{
		switch (teggedStyle)
		{
			case StyleType.Default:
				return UIUtils.HexToColor(SonicSilver);
			case StyleType.Portal:
				return UIUtils.HexToColor(TigersEye);
			case StyleType.Tourney:
				return UIUtils.HexToColor(TigersEye);
			case StyleType.Crusade:
				return UIUtils.HexToColor(TigersEye);
			case StyleType.DragonPath:
				return UIUtils.HexToColor(TigersEye);
			case StyleType.UnicornPath:
				return UIUtils.HexToColor(TigersEye);
			default:
				return UIUtils.HexToColor(SonicSilver);
		}
	}
	/// <summary>
	/// A field, so it is parsed once during Palette's static initialization.
	/// </summary>
	public static Color DraggingUnit = UIUtils.HexToColor(VividOrange);

	/// <summary>
	/// Unlike the field above, this property body runs HexToColor on every read and returns a newly
	/// parsed Color each time.
	/// </summary>
	public static Color EmptyClanName => UIUtils.HexToColor(QuickSilver);

	/// <summary>
	/// The members are keys for GetColor below; adding a member without adding a case makes
	/// GetColor return Color.black for it.
	/// </summary>
	public enum Battle
	{
		Default,
		Damage,
		Critical,
		Magic,
		Heal,
		Dodge,
		DodgeEnemy,
		Outline,
		StatDamage,
		StatHeal,
		StatChemical,
		Active
	}

	/// <summary>
	/// Damage and Critical map to the same constant, so the two are told apart only by whatever
	/// else the caller changes.
	/// </summary>
	public static Color GetColor(this Battle type)
	{
		switch (type)
		{
			case Battle.Default:
				return UIUtils.HexToColor(Isabelline);
			case Battle.Damage:
				return UIUtils.HexToColor(OrangeRed);
			case Battle.Critical:
				return UIUtils.HexToColor(OrangeRed);
			case Battle.Magic:
				return UIUtils.HexToColor(OldGold);
			case Battle.Heal:
				return UIUtils.HexToColor(AppleGreenLight);
			case Battle.Dodge:
				return UIUtils.HexToColor(WeldonBlue);
			case Battle.DodgeEnemy:
				return UIUtils.HexToColor(Tuscany);
			case Battle.Outline:
				return UIUtils.HexToColor(RegistrationBlack);
			case Battle.StatDamage:
				return UIUtils.HexToColor(Vermilion);
			case Battle.StatHeal:
				return UIUtils.HexToColor(YellowGreen);
			case Battle.StatChemical:
				return UIUtils.HexToColor(SeaSerpent);
			case Battle.Active:
				return UIUtils.HexToColor(TigersEye);
			// Reached only by values outside the declared members, for example an int cast to
			// Battle.
			default:
				return Color.black;
		}
	}

	/// <summary>
	/// Each member is a colour role resolved by the GetColor overload that follows.
	/// </summary>
	public enum Unit
	{
		Progress,
		ProgressBattle,
		Enemy,
		Back,
		Transparent,
		EnemyBattle,
		EnemyPlayerBack,
		PlayerBack,
		Active
	}

	/// <summary>
	/// Back returns Color.black directly instead of parsing RegistrationBlack.
	/// </summary>
	public static Color GetColor(this Unit type)
	{
		switch (type)
		{
			case Unit.Progress:
				return UIUtils.HexToColor(AppleGreen);
			case Unit.ProgressBattle:
				return UIUtils.HexToColor(IslamicGreen);
			case Unit.Enemy:
				return UIUtils.HexToColor(Mahogany);
			case Unit.Back:
				return Color.black;
			case Unit.Transparent:
				// RegistrationBlack + AlphaSixty concatenates to "#00000099".
				return UIUtils.HexToColor(RegistrationBlack + AlphaSixty);
			case Unit.EnemyBattle:
				return UIUtils.HexToColor(Rufous);
			case Unit.EnemyPlayerBack:
				return UIUtils.HexToColor(OldBurgundy);
			case Unit.PlayerBack:
				return UIUtils.HexToColor(DavysGray);
			case Unit.Active:
				return UIUtils.HexToColor(TigersEye);
			default:
				return Color.black;
		}
	}

	/// <summary>
	/// Text is resolved in two forms: HexString gives the raw constant, and GetColor gives a parsed
	/// Color; a new member needs a case in both switches.
	/// </summary>
	public enum Text
	{
		Header,
		Common,
		Disabled,
		Highlited,
		Positive,
		Negative,
		Inverted,
		Player,
		Alternative,
		ButtonNegative,
		Underlay,
		DisabledLight,
		FadedHeader,
		BattleBlood,
		NegativeLight,
		Marked,
		HighlitedCalm,
		VividNegative,
		Middle
	}

	/// <summary>
	/// Returns the constant string itself, with no parsing, for callers that need hex text rather
	/// than a Color. Its cases pair with the same constants as GetColor(Text), except that Inverted
	/// and the default return the RegistrationBlack string here.
	/// </summary>
	public static string HexString(Text type)
	{
		switch (type)
		{
			case Text.Header:
				return CarrotOrange;
			case Text.Common:
				return Isabelline;
			case Text.Disabled:
				return SonicSilver;
			case Text.Highlited:
				return TitaniumYellow;
			case Text.Positive:
				return VividMalachite;
			case Text.Negative:
				return MaximumRed;
			case Text.Inverted:
				return RegistrationBlack;
			case Text.Player:
				return MaximumGreen;
			case Text.Alternative:
				return Timberwolf;
			case Text.ButtonNegative:
				return Mahogany;
			case Text.Underlay:
				return Arsenic;
			case Text.DisabledLight:
				return QuickSilver;
			case Text.FadedHeader:
				return Chocolate;
			case Text.BattleBlood:
				return Rufous;
			case Text.NegativeLight:
				return Rust;
			case Text.Marked:
				return Ochre;
			case Text.HighlitedCalm:
				return YellowMunsell;
			case Text.VividNegative:
				return OriolesOrange;
			case Text.Middle:
				return TaupeGrey;
			default:
				return RegistrationBlack;
		}
	}
	
	/// <summary>
	/// Each case parses the constant that HexString returns for the same member, so the two methods
	/// stay consistent only while their switches are edited together.
	/// </summary>
	public static Color GetColor(this Text type)
	{
		switch (type)
		{
			case Text.Header:
				return UIUtils.HexToColor(CarrotOrange);
			case Text.Common:
				return UIUtils.HexToColor(Isabelline);
			case Text.Disabled:
				return UIUtils.HexToColor(SonicSilver);
			case Text.Highlited:
				return UIUtils.HexToColor(TitaniumYellow);
			case Text.Positive:
				return UIUtils.HexToColor(VividMalachite);
			case Text.Negative:
				return UIUtils.HexToColor(MaximumRed);
			// Returns Color.black directly, whereas HexString gives the RegistrationBlack string
			// for the same member.
			case Text.Inverted:
				return Color.black;
			case Text.Player:
				return UIUtils.HexToColor(MaximumGreen);
			case Text.Alternative:
				return UIUtils.HexToColor(Timberwolf);
			case Text.ButtonNegative:
				return UIUtils.HexToColor(Mahogany);
			case Text.Underlay:
				return UIUtils.HexToColor(Arsenic);
			case Text.DisabledLight:
				return UIUtils.HexToColor(QuickSilver);
			case Text.FadedHeader:
				return UIUtils.HexToColor(Chocolate);
			case Text.BattleBlood:
				return UIUtils.HexToColor(Rufous);
			case Text.NegativeLight:
				return UIUtils.HexToColor(Rust);
			case Text.Marked:
				return UIUtils.HexToColor(Ochre);
			case Text.HighlitedCalm:
				return UIUtils.HexToColor(YellowMunsell);
			case Text.VividNegative:
				return UIUtils.HexToColor(OriolesOrange);
			case Text.Middle:
				return UIUtils.HexToColor(TaupeGrey);
			default:
				return Color.black;
		}
	}

	public enum Button
	{
		Common,
		Negative,
		Disabled,
		Toggle,
		Alternative,
		ToggleDisabled,
		Selected,
		SelectedAndDisabled
	}

	/// <summary>
	/// Stacked case labels share one return: Toggle and Selected both give TigersEye, and
	/// ToggleDisabled and SelectedAndDisabled both give FrenchBistre.
	/// </summary>
	public static Color GetColor(this Button type)
	{
		switch (type)
		{
			case Button.Common:
				return UIUtils.HexToColor(Ochre);
			case Button.Negative:
				return UIUtils.HexToColor(Mahogany);
			case Button.Disabled:
				return UIUtils.HexToColor(SonicSilver);
			case Button.Toggle:
			case Button.Selected:
				return UIUtils.HexToColor(TigersEye);
			case Button.Alternative:
				return UIUtils.HexToColor(YellowMunsell);
			case Button.ToggleDisabled:
			case Button.SelectedAndDisabled:
				return UIUtils.HexToColor(FrenchBistre);
			default:
				return Color.black;
		}
	}

	public enum Background
	{
		Header,
		Base,
		Underlay,
		Middle,
		Overlay,
		Bright,
		Dark,
		NewOverlay,
		UnitSlot,
		Tooltip,
		Bonus,
		FakeSocial,
		News,
		News2,
		Active,
		Faded,
		TooltipOverlay,
		BaseLight,
		DarkSlot,
		OpaqueBase,
		CommonRarity,
		Back
	}
	
	/// <summary>
	/// Most cases parse a named constant; NewOverlay, Bonus, News and News2 pass eight-digit
	/// literals, and CommonRarity reads a field instead of parsing anything.
	/// </summary>
	public static Color GetColor(this Background type)
	{
		switch (type)
		{
			case Background.Header:
				return UIUtils.HexToColor(CarrotOrange);
			case Background.Base:
				// Builds the same string as Dialog.Darker, "#1d1d1dED", but parses it again on
				// each call instead of reading that field.
				return UIUtils.HexToColor(EerieBlack2 + AlphaNinetyThree);
			case Background.Underlay:
				return UIUtils.HexToColor(Arsenic);
			case Background.Middle:
				return UIUtils.HexToColor(SonicSilver);
			case Background.Overlay:
				return UIUtils.HexToColor(QuickSilver);
			case Background.Bright:
				return UIUtils.HexToColor(Isabelline);
			case Background.Dark:
				return UIUtils.HexToColor(RegistrationBlack);
			case Background.NewOverlay:
				// An inline literal in the same six-plus-two-digit form that the constant
				// concatenations produce.
				return UIUtils.HexToColor("#00000080");
			case Background.UnitSlot:
				return UIUtils.HexToColor(DavysGray);
			case Background.Tooltip:
				return UIUtils.HexToColor(TrolleyGrey);
			case Background.Bonus:
				return UIUtils.HexToColor("#132C00ED");
			case Background.FakeSocial:
				return UIUtils.HexToColor(EerieBlack);
			case Background.News:
				return UIUtils.HexToColor("#4F4F4F8C");
			case Background.News2:
				return UIUtils.HexToColor("#2525258C");
			case Background.Active:
				return UIUtils.HexToColor(TigersEye);
			case Background.Faded:
				return UIUtils.HexToColor(Chocolate);
			case Background.TooltipOverlay:
				return UIUtils.HexToColor(GraniteGrayLighter);
			case Background.BaseLight:
				// RegistrationBlack + AlphaSixtyFive gives "#000000A5".
				return UIUtils.HexToColor(RegistrationBlack + AlphaSixtyFive);
			case Background.DarkSlot:
				return UIUtils.HexToColor(SmokyBlack);
			case Background.OpaqueBase:
				return UIUtils.HexToColor(RaisinBlack);
			// Returns the current value of the mutable static field Rarity.Common, so any
			// assignment made to that field elsewhere shows up here too. Reading it also triggers
			// Rarity's static initialization if that has not yet run.
			case Background.CommonRarity:
				return Rarity.Common;
			case Background.Back:
				return UIUtils.HexToColor(CharlestonGreen);
			default:
				return Color.black;
		}
	}

	public enum Elements
	{
		ProgressBar,
		ProgressBack,
		Negative,
		Highlited,
		Silver,
		Bronze,
		Player,
		PositiveCounter,
		NegativeCounter,
		Button,
		Active,
		Default,
		Back,
		Alternative,
		ProgressSub,
		HighlitedCalm,
		ProgressBackAlt
	}
	
	/// <summary>
	/// Parses one constant per member; ProgressBack is the only case here that appends an alpha
	/// suffix.
	/// </summary>
	public static Color GetColor(this Elements type)
	{
		switch (type)
		{
			case Elements.ProgressBar:
				return UIUtils.HexToColor(TigersEye);
			case Elements.ProgressBack:
				// SonicSilver + AlphaThreeQuarters concatenates to "#747474B2".
				return UIUtils.HexToColor(SonicSilver + AlphaThreeQuarters);
			case Elements.Negative:
				return UIUtils.HexToColor(Mahogany);
			case Elements.Highlited:
				return UIUtils.HexToColor(TitaniumYellow);
			case Elements.Silver:
				return UIUtils.HexToColor(WeldonBlue);
			case Elements.Bronze:
				return UIUtils.HexToColor(CocoaBrown);
			case Elements.Player:
				return UIUtils.HexToColor(MaximumGreen);
			case Elements.PositiveCounter:
				return UIUtils.HexToColor(VividMalachite);
			case Elements.NegativeCounter:
				return UIUtils.HexToColor(Persimmon);
			case Elements.Button:
				return UIUtils.HexToColor(Ochre);
			case Elements.Active:
				return UIUtils.HexToColor(CarrotOrange);
			case Elements.Default:
				return UIUtils.HexToColor(Isabelline);
			case Elements.Back:
				return UIUtils.HexToColor(Arsenic);
			case Elements.Alternative:
				return UIUtils.HexToColor(Timberwolf);
			case Elements.ProgressSub:
				return UIUtils.HexToColor(GoldenBrown);
			case Elements.HighlitedCalm:
				return UIUtils.HexToColor(YellowMunsell);
			case Elements.ProgressBackAlt:
				return UIUtils.HexToColor(Onyx);
			default:
				return Color.black;
		}
	}

	/// <summary>
	/// Private constants, each a "#" followed by six hex digits; they are the shared values for the
	/// structs and switches above. Being compile-time constants, they can be used by the static
	/// field initializers higher up without depending on declaration order. Some distinct names
	/// share a value, so changing one constant does not change another that merely holds the same
	/// digits.
	/// </summary>
	const string White = "#FFFFFF";
	const string Snow = "#FBFBFB";
	const string Isabelline = "#EBEBEB";
	const string Timberwolf = "#D7D7D7";
	const string QuickSilver = "#A5A5A5";
	const string QuickSilver2 = "#A3A3A3";
	const string TaupeGrey = "#888888";
	const string TrolleyGrey = "#808080";
	const string SonicSilver = "#747474";
	const string GraniteGrayLighter = "#656565";
	const string DavysGray = "#565656";
	const string GraniteGray = "#5F5F5F";
	const string DarkLiver = "#4F4F4F";
	const string Arsenic = "#424242";
	const string Onyx = "#373737";
	const string CharlestonGreen = "#282828";
	const string RaisinBlack = "#252525";
	const string EerieBlack = "#161616";
	const string EerieBlack2 = "#1d1d1d";
	const string SmokyBlack = "#0b0b0b";
	const string RegistrationBlack = "#000000";

	const string Vermilion = "#E35138";
	const string OrangeRed = "#EF410B";
	const string MaximumRed = "#DB2001";
	const string Mahogany = "#BA2B00";
	const string Rufous = "#A82800";
	const string Sienna = "#9B2911";
	const string RoseGold = "#CA7676";
	const string Sinopia = "#CF360A";

	const string TrolleyGreyRed = "#807C72";
	const string Grullo = "#AE9F78";
	const string Cinereous = "#998F74";
	const string OldBurgundy = "#45282A";
	const string Rosewood = "#5F0000";
	const string Rust = "#B7461A";

	const string VividOrange = "#F7620D";
	const string OriolesOrange = "#ED501D";
	const string CocoaBrown = "#CE6619";
	const string Persimmon = "#EB4F00";
	const string CarrotOrange = "#E98C15";
	const string TigersEye = "#D68C28";
	const string FrenchBistre = "#8F6E41";
	const string Ochre = "#D6861A";
	const string Pearl = "#F4E1C7";
	const string GoldenBrown = "#965E13";
	const string Chocolate = "#613900";
	const string Rajah = "#F8BD63";
	const string SpanishOrange = "#DE6003";
	const string AlloyOrange = "#C5760B";

	const string TitaniumYellow = "#EDDE00";
	const string YellowMunsell = "#E8CF00";
	const string OldGold = "#CCC03B";
	const string YellowGreen = "#9BD648";

	const string AppleGreenLight = "#68C100";
	const string VividMalachite = "#01D123";
	const string AppleGreen = "#60B200";
	const string MiddleGreen = "#43935C";
	const string MiddleGreen2 = "#408A56";
	const string MaximumGreen = "#6A8D33";
	const string SeaFoamGreen = "#A1F5BA";
	const string IslamicGreen = "#00B300";
	const string DarkMossGreen = "#45601B";
	const string SmokyBlackGreen = "#132C00";
	const string MediumSeaGreen = "#42B465";
	const string SeaSerpent = "#3AC5DA";

	const string WeldonBlue = "#7C999C";
	const string SteelBlue = "#3C85A8";
	const string SteelBlue2 = "#3679AA";
	const string LightBlue = "#ADD5EE";
	const string SlateGray = "#67819C";
	const string FreshAir = "#AAE4FF";
	const string CyanBlueAzure = "#3B94BF";

	const string PaleLavender = "#DED6FB";
	const string DeepLilac = "#8B59B2";
	const string RichLavender = "#A568D4";
	const string Toolbox = "#7664B3";
	const string Tuscany = "#C6999C";

	/// <summary>
	/// Two-digit hex suffixes that are appended to a six-digit colour constant through string
	/// concatenation, so they make sense only after such a constant, never on their own.
	/// </summary>
	const string AlphaHalf = "80";
	const string AlphaThreeQuarters = "B2";
	const string AlphaOneThird = "5A";
	const string AlphaSixtyFive = "A5";
	const string AlphaSixty = "99";
	const string AlphaSeventy = "B2";
	const string AlphaNinetyThree = "ED";
}

#pragma warning restore 1591
