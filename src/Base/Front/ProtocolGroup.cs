/*
 * One group of front-end protocols, held as a list of protocol entries.
 */
using System.Collections.Generic;
using EMCAdapter.Base.Front.Shared;

namespace EMCAdapter.Base.Front
{
    public class ProtocolGroup
    {
        public List<ProtocolInterface> Data { get; set; }
    }
}
