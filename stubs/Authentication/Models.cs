// Stand-in for the sign-in service library's request, response and shared models.
using UMKBCoreAPI.Interfaces;
using UMKBCoreAPI.Models.Api.Responses;

namespace Authentication.Models.Api.Shared
{
    public class ProtocolAuthorization
    {
        public string AuthKey { get; set; }
    }

    public class ProtocolRegistrationAnonymousUser
    {
        public string Login { get; set; }

        public string Password { get; set; }
    }
}

namespace Authentication.Models.Api.Request
{
    public class Device
    {
        public string DeviceId { get; set; }

        public string Browser { get; set; }

        public string DeviceModel { get; set; }

        public string IpAddress { get; set; }
    }

    public class RequestLKAuthorization
    {
        public string Email { get; set; }

        public string Password { get; set; }
    }

    public class RequestLKAuthCheck
    {
        public string AuthKey { get; set; }
    }

    public class RequestLKAuthExit
    {
        public string AuthKey { get; set; }
    }

    public class RequestLKSend
    {
        public string Email { get; set; }

        public string Password { get; set; }
    }

    public class RequestLKConfirmEmail
    {
        public string Email { get; set; }

        public string Code { get; set; }
    }

    public class RequestLKGetConfirmEmail
    {
        public string Email { get; set; }
    }

    public class RequestLKRecovery
    {
        public string Email { get; set; }
    }

    public class RequestLKResetPassword
    {
        public string Email { get; set; }

        public string Code { get; set; }

        public string Password { get; set; }
    }

    public class RequestLKChangePassword
    {
        public string AuthKey { get; set; }

        public string OldPassword { get; set; }

        public string NewPassword { get; set; }
    }
}

namespace Authentication.Models.Api.Response
{
    using Authentication.Models.Api.Shared;

    public class ResponseLKAuthorization : IResponseBase
    {
        public Alert Alert { get; set; }

        public ProtocolAuthorization Data { get; set; }
    }

    public class ResponseLKRegistrationAnonymousUser : IResponseBase
    {
        public Alert Alert { get; set; }

        public ProtocolRegistrationAnonymousUser Data { get; set; }
    }

    public class ResponseLKAuthCheck : IResponseBase
    {
        public Alert Alert { get; set; }
    }

    public class ResponseLKAuthExit : IResponseBase
    {
        public Alert Alert { get; set; }
    }

    public class ResponseLKSend : IResponseBase
    {
        public Alert Alert { get; set; }
    }

    public class ResponseLKConfirmEmail : IResponseBase
    {
        public Alert Alert { get; set; }
    }

    public class ResponseLKGetConfirmEmail : IResponseBase
    {
        public Alert Alert { get; set; }
    }

    public class ResponseLKRecovery : IResponseBase
    {
        public Alert Alert { get; set; }
    }

    public class ResponseLKResetPassword : IResponseBase
    {
        public Alert Alert { get; set; }
    }

    public class ResponseLKChangePassword : IResponseBase
    {
        public Alert Alert { get; set; }
    }
}
