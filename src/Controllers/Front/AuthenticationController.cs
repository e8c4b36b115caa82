/*
 * Exposes the front end's account actions as POST endpoints at api/Authentication/{action}, where
 * action is the method name, such as api/Authentication/Authorization. Each action hides the base
 * class member of the same name with new and passes the request to it unchanged, returning its
 * task. The base class receives the authorization, registration, recovery and front transferrer
 * services through the constructor.
 */
using System.Threading.Tasks;
using Authentication.Interfaces;
using EMCAdapter.Api.Methods.Front;
using EMCAdapter.Api.Models.Request.Front.Auth;
using EMCAdapter.Api.Models.Response.Front.Auth;
using EMCAdapter.Base.Interfaces;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace EMCAdapter.Api.Controllers.Front
{
    [Route("api/[controller]/[action]")]
    public class AuthenticationController : AuthenticationBaseController
    {
        /// <summary>
        /// The services come from the application's dependency injection and go straight to the
        /// base class; this class keeps no state of its own.
        /// </summary>
        public AuthenticationController(ILogger<AuthenticationController> logger, IAuthorization authorization, ILKRegistration registration, IRecovery recovery, IFrontTransferrer transferrer)
            : base(logger, authorization, registration, recovery, transferrer)
        {
        }

        [HttpPost]
        public new Task<ResponseAuthorization> Authorization([FromBody] RequestAuthorization request) => base.Authorization(request);

        [HttpPost]
        public new Task<ResponseAuthCheck> AuthCheck([FromBody] RequestAuthCheck request) => base.AuthCheck(request);

        [HttpPost]
        public new Task<ResponseAuthExit> AuthExit([FromBody] RequestAuthExit request) => base.AuthExit(request);

        [HttpPost]
        public new Task<ResponseSend> Send([FromBody] RequestSend request) => base.Send(request);

        [HttpPost]
        public new Task<ResponseConfirmEmail> ConfirmEmail([FromBody] RequestConfirmEmail request) => base.ConfirmEmail(request);

        [HttpPost]
        public new Task<ResponseGetConfirmEmail> GetConfirmEmail([FromBody] RequestGetConfirmEmail request) => base.GetConfirmEmail(request);

        /// <summary>
        /// The only action here that binds no request body, so a POST with an empty body reaches
        /// it.
        /// </summary>
        [HttpPost]
        public new Task<ResponseRegistrationAnonymousUser> RegistrationAnonymousUser() => base.RegistrationAnonymousUser();

        [HttpPost]
        public new Task<ResponseRecovery> Recovery([FromBody] RequestRecovery request) => base.Recovery(request);

        [HttpPost]
        public new Task<ResponseResetPassword> ResetPassword([FromBody] RequestResetPassword request) => base.ResetPassword(request);

        [HttpPost]
        public new Task<ResponseChangePassword> ChangePassword([FromBody] RequestChangePassword request) => base.ChangePassword(request);
    }
}
