/*
 * Contract for a handler that ProtocolProcessor stores and dispatches by ProtocolValue.
 */
namespace Server.System
{
    public abstract class AbstractService
    {
        public abstract Protocol ProtocolValue();
        public abstract string Process();
        public abstract Req Requst(string json);

    }
}
