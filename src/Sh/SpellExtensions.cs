using System.Linq;
using Sh.Settings;

namespace Sh{

	/// <summary>
	/// A spell's grade by its number (the grade a player has reached, counted from 1).
	/// </summary>
	public static class SpellExtensions{

		public static Spell.Types.Grade GetGrade(this Spell spell, int grade){
			return spell.GradesList.FirstOrDefault(g => g.Grade_ == grade);
		}

		public static bool HasGrade(this Spell spell, int grade){
			return spell.GetGrade(grade) != null;
		}
	}
}
