using Authentication.Models.Api.Request;
using EMCAdapter.Base.Enums;

namespace EMCAdapter.Api.Models.Request.Front.Auth
{
    /// <summary>
    /// Front-end registration request; the user type and names stay here, the e-mail and password
    /// are forwarded to the auth service.
    /// </summary>
    public class RequestSend
    {
        public UserType UserType { get; set; }

        public string Email { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;

        public string LastName { get; set; } = string.Empty;

        public string FirstName { get; set; } = string.Empty;

        public string MiddleName { get; set; } = string.Empty;

        public static explicit operator RequestLKSend(RequestSend obj)
        {
            RequestLKSend model = new RequestLKSend()
            {
                Email = obj.Email,

                Password = obj.Password
            };

            return model;
        }
    }
}
