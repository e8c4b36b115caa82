using Authentication.Models.Api.Request;

namespace EMCAdapter.Api.Models.Request.Front.Auth
{
    /// <summary>
    /// Front-end password change request, converted explicitly into the auth service request type
    /// before forwarding.
    /// </summary>
    public class RequestChangePassword
    {
        public string AuthKey { get; set; } = string.Empty;

        public string OldPassword { get; set; } = string.Empty;

        public string NewPassword { get; set; } = string.Empty;

        public static explicit operator RequestLKChangePassword(RequestChangePassword obj)
        {
            RequestLKChangePassword model = new RequestLKChangePassword()
            {
                AuthKey = obj.AuthKey,

                OldPassword = obj.OldPassword,

                NewPassword = obj.NewPassword
            };

            return model;
        }
    }
}
