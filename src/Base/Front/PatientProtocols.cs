/*
 * Front-end shape of a patient's protocols, as a list of groups.
 */
using System.Collections.Generic;

namespace EMCAdapter.Base.Front
{
    public class PatientProtocols
    {
        public List<ProtocolGroup> ProtocolGroups { get; set; }
    }
}
