// Stand-in of the panel SDK's session log contract (Ixdalin.Security.Sdk.Interfaces) and its null
// implementation (Ixdalin.Security.Sdk.Logging): the SDK writes each exchange with the panel to it.
namespace Ixdalin.Security.Sdk.Interfaces
{
    public interface ISessionLog
    {
        void LogSend(string command, string description);

        void LogReply(string reply, string description);

        void Clear();

        int SessionId { get; set; }

        string LogFilePath { get; set; }
    }
}

namespace Ixdalin.Security.Sdk.Logging
{
    using Ixdalin.Security.Sdk.Interfaces;

    public class NullSessionLogger : ISessionLog
    {
        public void LogSend(string command, string description)
        {
        }

        public void LogReply(string reply, string description)
        {
        }

        public void Clear()
        {
        }

        public int SessionId { get; set; }

        public string LogFilePath { get; set; }
    }
}
