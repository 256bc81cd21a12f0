using System;

namespace FlexLM_Message
{
    /// <summary>
    /// Thrown by HTTPSession when a request fails. Message is the server's response body, or the
    /// connection's error text when no response came.
    /// </summary>
    public class EMSException : Exception
    {
        //code given by the thrower
        public string Code { get; private set; }

        public EMSException(string message, string code) : base(message)
        {
            Code = code;
        }
    }
}
