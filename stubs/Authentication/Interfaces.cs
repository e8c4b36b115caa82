// Stand-in for the sign-in service library's interfaces.
using System.Threading.Tasks;
using Authentication.Models.Api.Request;
using Authentication.Models.Api.Response;

namespace Authentication.Interfaces
{
    public interface IService
    {
    }

    /// <summary>
    /// Marks the service keys that the sign-in library sends with each of its calls.
    /// </summary>
    public interface IKeyAuthentication
    {
    }

    public interface IAuthorization
    {
        Task<ResponseLKAuthorization> LKAuthorizationAsync(RequestLKAuthorization request, Device device);

        Task<ResponseLKAuthCheck> LKAuthCheckAsync(RequestLKAuthCheck request);

        Task<ResponseLKAuthExit> LKAuthExitAsync(RequestLKAuthExit request);
    }

    public interface ILKRegistration
    {
        Task<ResponseLKSend> LKSendAsync(RequestLKSend request);

        Task<ResponseLKConfirmEmail> LKConfirmEmailAsync(RequestLKConfirmEmail request);

        Task<ResponseLKGetConfirmEmail> LKGetConfirmEmailAsync(RequestLKGetConfirmEmail request);

        Task<ResponseLKRegistrationAnonymousUser> LKRegistrationAnonymousUserAsync();
    }

    public interface IRecovery
    {
        Task<ResponseLKRecovery> LKRecoveryAsync(RequestLKRecovery request);

        Task<ResponseLKResetPassword> LKResetPasswordAsync(RequestLKResetPassword request);

        Task<ResponseLKChangePassword> LKChangePasswordAsync(RequestLKChangePassword request);
    }
}

namespace Authentication.Interfaces.Configurations
{
    /// <summary>
    /// Marks the configuration that the sign-in library is built from.
    /// </summary>
    public interface IConfigAuthentication
    {
    }
}
