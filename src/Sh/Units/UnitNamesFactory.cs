using Sh.Settings;

namespace Sh.Units
{
    /// <summary>
    /// Names for units the client generates itself (offline units); units from the server come
    /// named. The name is picked at random from the list of the unit's sex.
    /// </summary>
    public static class UnitNamesFactory
    {
        private static readonly string[] MaleNames = { "Arthur", "Bors", "Cedric", "Edwin", "Gareth", "Roland" };
        private static readonly string[] FemaleNames = { "Alis", "Brenna", "Elaine", "Gwen", "Isolde", "Maud" };

        public static string GenerateName(Sex sex)
        {
            var names = sex == Sex.FEMALE ? FemaleNames : MaleNames;
            return names[UnityEngine.Random.Range(0, names.Length)];
        }
    }
}
