/*
 * Exception carrying an Error code that ProtocolProcessor reports as the response status.
 */
using System;

namespace Server.System
{
    public class RuntimeException : Exception
    {
        public Error status;
    }
}
