/*
 * Another Protocol.Test service that returns a fixed string and parses requests as TestReq;
 * because init registers Test first and addProtocol skips existing keys, this one never enters the
 * map.
 */
using Server.System;

namespace Server.Service
{
    public class awaketest : AbstractService
    {
        public override string Process()
        {

            return "qwqwqw";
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


    public class awaketestReq : Req
    {



        public override bool IsReceivedAllField()
        {
            return true;
        }
    }

    public class awaketestResp : Resp
    {

    }

}
