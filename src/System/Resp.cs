/*
 * Response base whose ToJson serializes the runtime type, so ErrorResp output carries message
 * alongside status.
 */
using Newtonsoft.Json;

namespace Server.System
{
    public abstract class Resp 
    {
        public int status;

        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public class ErrorResp : Resp
    {
        public string message;
    }
}
