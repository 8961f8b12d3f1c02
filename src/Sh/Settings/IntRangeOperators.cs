namespace Sh.Settings {
  /// <summary>
  /// Ranges add bound by bound: 2..4 and 1..3 give 3..7 (damage ranges summed per damage type).
  /// </summary>
  public sealed partial class IntRange {
    public static IntRange operator +(IntRange a, IntRange b) {
      return new IntRange(a.Min + b.Min, a.Max + b.Max);
    }

    /// <summary>
    /// The width of the range: 2..7 gives 5.
    /// </summary>
    public int Delta() {
      return Max - Min;
    }
  }
}
