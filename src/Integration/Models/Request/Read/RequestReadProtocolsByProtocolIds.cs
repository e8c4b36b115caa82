/*
 * Request for a set of protocols named by their ids, sent with a key.
 */
using System.Collections.Generic;

namespace EMCAdapter.Api.Integration.Models.Request.Read
{
    public class RequestReadProtocolsByProtocolIds
    {
        public string Key { get; set; }

        public List<string> ProtocolIds { get; set; }
    }
}
