using Authentication.Models.Api.Request;

namespace EMCAdapter.Api.Models.Request.Front.Auth
{
    /// <summary>
    /// Front-end e-mail confirmation request, converted explicitly into the auth service request
    /// type before forwarding.
    /// </summary>
    public class RequestConfirmEmail
    {
        public string Email { get; set; } = string.Empty;

        public string Code { get; set; } = string.Empty;

        public static explicit operator RequestLKConfirmEmail(RequestConfirmEmail obj)
        {
            RequestLKConfirmEmail model = new RequestLKConfirmEmail()
            {
                Email = obj.Email,

                Code = obj.Code
            };

            return model;
        }
    }
}
