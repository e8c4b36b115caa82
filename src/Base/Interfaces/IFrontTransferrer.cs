using System.Collections.Generic;
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Base.Interfaces
{
    /// <summary>
    /// Users of the front end, their patient and doctor profiles and the rules that bind them.
    /// </summary>
    public interface IFrontTransferrer
    {
        /// <summary>
        /// False with a null alert when the e-mail is unknown; false with an alert on an error.
        /// </summary>
        bool TryGetUserInfoByEmail(string email, out uint userId, out Alert alert);

        bool TryCreatePatient(string email, string lastName, string firstName, string middleName, out Alert alert);

        bool TryCreatePatient(uint userId, string lastName, string firstName, string middleName, out Alert alert);

        bool TryCreateDoctor(string email, string lastName, string firstName, string middleName, out Alert alert);

        bool TryCreateDoctor(uint userId, string lastName, string firstName, string middleName, out Alert alert);

        bool TryGetAllRulesByUserIdFromUMKB(uint userId, out List<uint> patientRules, out List<uint> doctorRules, out Alert alert);
    }
}
