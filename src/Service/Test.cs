/*
 * Placeholder service for Protocol.Test: its request parses as a TestReq that always reports
 * complete, and Process returns null, which ProtocolProcessor passes back as the reply.
 */
using Server.System;

namespace Server.Service
{
    public class Test : AbstractService
    {
        public override string Process()
        {
            return null;
        }

        public override Protocol ProtocolValue()
        {
            return Protocol.Test;
        }

        public override Req Requst(string json)
        {
            return JsonUtility.ToObject<TestReq>(json);
        }
    }


    public class TestReq : Req
    {



        public override bool IsReceivedAllField()
        {
            return true;
        }
    }

    public class TestResp : Resp
    {

    }

}
