/*
 * Dispatches an HTTP request to a registered service chosen by the integer cmd header and returns
 * the reply text. Services live in one static map shared by all requests and filled by init, which
 * must run before Process can find any service. A found service parses the body into its Req; if
 * that is complete, its Process string is returned as is, otherwise an ErrorResp is returned as
 * JSON, as for unknown commands or thrown exceptions.
 */
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Server.Service;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Server.System
{
    /// <summary>
    /// 通过request请求,返回string  
    /// </summary>
    public partial class ProtocolProcessor
    {
        private static Dictionary<Protocol, AbstractService> serviceMap = new Dictionary<Protocol, AbstractService>();

        public static void addProtocol(AbstractService abstractService)
        {
            // Null services and repeated keys are ignored, so the first service registered for a
            // Protocol wins.
            if (abstractService != null && !serviceMap.ContainsKey(abstractService.ProtocolValue()))
            {

                serviceMap.Add(abstractService.ProtocolValue(), abstractService);
            }
        }


        public static void init()
        {
            addProtocol(new Test());
            addProtocol(new awaketest());
        }

        public async static Task<string> Process(HttpContext context)
        {
            try
            {

                String json = await new StreamReader(context.Request.Body).ReadToEndAsync();
                // Any integer casts to Protocol, so an undefined value reaches the notFound
                // branch; a missing or non-numeric header makes int.Parse throw and lands in the
                // catch with status 500.
                Protocol protocol = (Protocol)int.Parse(context.Request.Headers["cmd"]);
                Console.WriteLine(protocol);
                Resp resp = null;
                if (serviceMap.ContainsKey(protocol))
                {
                    AbstractService service = serviceMap[protocol];
                    Req req = service.Requst(json);
                    if (req.IsReceivedAllField())
                    {
                        Console.WriteLine($"protocolProcessor{protocol}:{JsonConvert.SerializeObject(req)}");
                        return service.Process();
                    }
                    else
                    {
                        resp = new ErrorResp { status = (int)Error.nodata };
                    }

                }
                else
                {
                    resp = new ErrorResp { status = (int)Error.notFound, message = "service未注册" };
                }
                return resp.ToJson();


            }
            catch (Exception e)
            {
                Error error = Error.unknown;
                if (e is RuntimeException runtimeException)
                    error = runtimeException.status;
                return new ErrorResp { status = (int)error, message = e.Message }.ToJson();
            }
        }

    }
}
