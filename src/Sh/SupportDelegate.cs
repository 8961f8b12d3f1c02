/*
 * Tracks whether support tickets have replies in a static flag. The flag is updated from a string
 * message and announced through a static event whenever it changes or is reset.
 */
using UnityEngine;

namespace Sh
{
    public class SupportDelegate : MonoBehaviour
    {
        public static event System.Action TicketResponse;
        
        public static bool HasRepliedTickets { get; private set; }
        
        public static void Reset()
        {
            HasRepliedTickets = false;
            
            if (TicketResponse != null)
            {
                TicketResponse();
            }
        }

        public void SupportTicketCheck(string value)
        {
            bool hasRepliedTickets;
            // An unparsable value yields false instead of failing.
            bool.TryParse(value, out hasRepliedTickets);
            
            if (HasRepliedTickets == hasRepliedTickets)
            {
                return;
            }
            
            HasRepliedTickets = hasRepliedTickets;

            if (TicketResponse != null)
            {
                TicketResponse();
            }
        }
    }
}
