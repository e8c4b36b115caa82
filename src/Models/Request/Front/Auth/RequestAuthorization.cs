using Authentication.Models.Api.Request;

namespace EMCAdapter.Api.Models.Request.Front.Auth
{
    /// <summary>
    /// Front-end sign-in request, converted explicitly into the auth service request type before
    /// forwarding.
    /// </summary>
    public class RequestAuthorization
    {
        public string Email { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;

        public static explicit operator RequestLKAuthorization(RequestAuthorization obj)
        {
            RequestLKAuthorization model = new RequestLKAuthorization()
            {
                Email = obj.Email,

                Password = obj.Password
            };

            return model;
        }
    }
}
