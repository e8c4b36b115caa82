using Authentication.Models.Api.Request;

namespace EMCAdapter.Api.Models.Request.Front.Auth
{
    /// <summary>
    /// Front-end password reset request, converted explicitly into the auth service request type
    /// before forwarding.
    /// </summary>
    public class RequestResetPassword
    {
        public string Email { get; set; } = string.Empty;

        public string Code { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;

        public static explicit operator RequestLKResetPassword(RequestResetPassword obj)
        {
            RequestLKResetPassword model = new RequestLKResetPassword()
            {
                Email = obj.Email,

                Code = obj.Code,

                Password = obj.Password
            };

            return model;
        }
    }
}
