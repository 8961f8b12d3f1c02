using Google.ProtocolBuffers;

namespace Sh
{
    internal static class ProtoUtils
    {
        /// <summary>Convert protocol buffers message or command to human-readable one-line string.</summary>
        public static string ProtoToCompactString(IMessageLite protoMessage)
        {
            if(protoMessage == null)
            {
                return "null_cmd";
            }

            return protoMessage.ToString();
        }
    }
}
