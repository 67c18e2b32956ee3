/*
 * Base for parsed request bodies; Process checks IsReceivedAllField before running a service.
 */
namespace Server.System
{
    public abstract class Req
    {
        public Protocol cmd;


        public virtual bool IsReceivedAllField() { return true; }
    }
}
