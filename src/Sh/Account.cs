using Sh.ServerInteraction;

namespace Sh
{
    /// <summary>
    /// The account this device plays under: its identifier on its platform, the platform, and the
    /// name shown for it.
    /// </summary>
    public class Account
    {
        public Account(string identifier, AccountType type, string alias)
        {
            Identifier = identifier;
            Type = type;
            Alias = alias;
        }

        public string Identifier { get; private set; }

        public AccountType Type { get; private set; }

        public string Alias { get; set; }
    }
}
