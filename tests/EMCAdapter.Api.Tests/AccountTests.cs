/*
 * Runs the account endpoints through the in-process service from ServiceFactory, posting JSON and
 * checking the alert code in each reply. The constructor sends console output into a buffer, so
 * the confirmation codes that Send, Recovery and GetConfirmEmail print can be found by regex.
 * RegisterPatient chains Send and ConfirmEmail, and SignIn returns the authKey that later calls
 * carry. The tests then walk through sign-in, exit, recovery, password change and the role rules
 * of Send. One test swaps in a refusing IFrontTransferrer to check that its alert comes back
 * unchanged. Dispose puts the console back before it disposes the service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using EMCAdapter.Base.Interfaces;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using UMKBCoreAPI.Models.Api.Responses;
using Xunit;

namespace EMCAdapter.Api.Tests
{
    /// <summary>
    /// The account endpoints at api/Authentication, with the confirmation codes read from what the
    /// sign-in stand-in writes to the console.
    /// </summary>
    public class AccountTests : IDisposable
    {
        private const string Path = "api/Authentication/";

        private readonly ServiceFactory _service = new ServiceFactory();
        /// <summary>
        /// Dispose uses this to restore the original writer. Without it, later test classes would
        /// keep writing into this instance's buffer.
        /// </summary>
        private readonly TextWriter _console = Console.Out;
        private readonly StringWriter _written = new StringWriter();

        public AccountTests()
        {
            // The writer is synchronized because the server may write from its own threads while
            // the test reads the buffer. The buffer keeps every line, so Codes sees every code
            // issued since construction.
            Console.SetOut(TextWriter.Synchronized(_written));
        }

        public void Dispose()
        {
            Console.SetOut(_console);
            _service.Dispose();
        }

        /// <summary>
        /// Matches each code line for exactly this email. Escaping makes the dots in the address
        /// literal, and group 1 is the run of digits.
        /// </summary>
        private MatchCollection Codes(string email)
            => Regex.Matches(_written.ToString(), $"Код подтверждения для {Regex.Escape(email)}: (\\d+)");

        /// <summary>
        /// Each new Send, Recovery or GetConfirmEmail adds a match instead of replacing one, so the
        /// last match is the code currently in force.
        /// </summary>
        private string LastCode(string email)
        {
            var codes = Codes(email);
            // Fails at this point if no code has been printed for the email, instead of failing
            // later on a bad index.
            Assert.NotEmpty(codes);
            return codes[^1].Groups[1].Value;
        }

        private Task<System.Text.Json.JsonElement> Post(string action, object body)
            => _service.PostAsync(Path + action, body);

        private async Task<string> SignIn(string email, string password)
        {
            var response = await Post("Authorization", new { email, password });
            // Only a 200 reply carries data.authKey, so the status is checked before reading it.
            Assert.Equal("200", response.Code());
            return response.GetProperty("data").GetProperty("authKey").GetString();
        }

        private async Task<string> RegisterPatient(string password)
        {
            // A fresh random address means Send never meets an email that is already registered.
            var email = Guid.NewGuid().ToString("N") + "@clinic.test";
            // userType 1 is the role that the test names call patient. Registration is complete
            // only after ConfirmEmail succeeds with the code that Send printed.
            Assert.Equal("200", (await Post("Send", new { userType = 1, email, password, lastName = "Иванов", firstName = "Иван" })).Code());
            Assert.Equal("200", (await Post("ConfirmEmail", new { email, code = LastCode(email) })).Code());
            return email;
        }

        [Fact]
        public async Task PatientRegistersConfirmsSignsInChecksAndExits()
        {
            var email = await RegisterPatient("first");
            var authKey = await SignIn(email, "first");

            Assert.Equal("200", (await Post("AuthCheck", new { authKey })).Code());
            Assert.Equal("200", (await Post("AuthExit", new { authKey })).Code());
            // After AuthExit, the same authKey is refused with 403.
            Assert.Equal("403", (await Post("AuthCheck", new { authKey })).Code());
        }

        [Fact]
        public async Task RecoveryResetsAndChangePasswordNeedsLiveAuthKey()
        {
            var email = await RegisterPatient("first");

            Assert.Equal("200", (await Post("Recovery", new { email })).Code());
            Assert.Equal("200", (await Post("ResetPassword", new { email, code = LastCode(email), password = "second" })).Code());
            // Once the password is reset, the old password gets 403.
            Assert.Equal("403", (await Post("Authorization", new { email, password = "first" })).Code());
            var authKey = await SignIn(email, "second");

            // A live authKey with the wrong old password still gets 403.
            Assert.Equal("403", (await Post("ChangePassword", new { authKey, oldPassword = "first", newPassword = "third" })).Code());
            Assert.Equal("200", (await Post("ChangePassword", new { authKey, oldPassword = "second", newPassword = "third" })).Code());
            await SignIn(email, "third");
            // The reply to AuthExit is not checked here; the 403 on the next line shows that the
            // key is no longer accepted.
            await Post("AuthExit", new { authKey });
            Assert.Equal("403", (await Post("ChangePassword", new { authKey, oldPassword = "third", newPassword = "fourth" })).Code());

            // Counting matches before and after the call shows that GetConfirmEmail printed
            // exactly one new code for this address.
            var issued = Codes(email).Count;
            Assert.Equal("200", (await Post("GetConfirmEmail", new { email })).Code());
            Assert.Equal(issued + 1, Codes(email).Count);
            // An address that was never registered gets 400.
            Assert.Equal("400", (await Post("GetConfirmEmail", new { email = "nobody@clinic.test" })).Code());
        }

        [Fact]
        public async Task AnonymousUserSignsInWithWhatRegistrationReturned()
        {
            // This endpoint is posted with no body, so the raw client is used instead of
            // PostAsync. The login and password it returns must work with Authorization.
            var data = (await ServiceFactory.ReadAsync(_service.Client.PostAsync(Path + "RegistrationAnonymousUser", null))).GetProperty("data");

            await SignIn(data.GetProperty("login").GetString(), data.GetProperty("password").GetString());
        }

        [Fact]
        public async Task SendForKnownEmailRefusesTheSameRoleAndAddsTheOther()
        {
            var email = await RegisterPatient("first");

            // Sending the same role for a known email gets 400 with the already-registered
            // message.
            var again = await Post("Send", new { userType = 1, email, password = "first" });
            Assert.Equal("400", again.Code());
            Assert.Equal("Пользователь уже зарегестрирован!", again.GetProperty("alert").GetProperty("message").GetString());
            // The second role (userType 2) is added for the same email. Asking for that role again
            // is refused like the first.
            Assert.Equal("200", (await Post("Send", new { userType = 2, email, password = "first" })).Code());
            Assert.Equal("400", (await Post("Send", new { userType = 2, email, password = "first" })).Code());
        }

        [Fact]
        public async Task SendReturnsTheAlertWhenNoProfileIsMade()
        {
            // WithWebHostBuilder builds a separate host whose container replaces IFrontTransferrer
            // with RefusingTransferrer. Only this client talks to that host.
            var client = _service.WithWebHostBuilder(builder => builder.ConfigureTestServices(
                services => services.AddSingleton<IFrontTransferrer>(new RefusingTransferrer()))).CreateClient();

            foreach (var userType in new[] { 1, 2 })
            {
                // The unknown address and KnownEmail cover both the new-user path and the
                // existing-user path for each role. All four combinations must return the
                // transferrer's Refusal message as the alert.
                foreach (var email in new[] { Guid.NewGuid().ToString("N") + "@clinic.test", RefusingTransferrer.KnownEmail })
                {
                    var response = await ServiceFactory.ReadAsync(client.PostAsJsonAsync(Path + "Send", new { userType, email, password = "first" }));
                    Assert.Equal(RefusingTransferrer.Refusal, response.GetProperty("alert").GetProperty("message").GetString());
                }
            }
        }

        /// <summary>
        /// Knows one user with no roles and makes no profile.
        /// </summary>
        private sealed class RefusingTransferrer : IFrontTransferrer
        {
            public const string KnownEmail = "known@clinic.test";
            public const string Refusal = "Профиль не создан";

            /// <summary>
            /// KnownEmail is reported as found with user id 1. Any other email is reported as not
            /// found, with a null alert.
            /// </summary>
            public bool TryGetUserInfoByEmail(string email, out uint userId, out Alert alert)
            {
                alert = null;
                userId = 1;
                return email == KnownEmail;
            }

            public bool TryCreatePatient(string email, string lastName, string firstName, string middleName, out Alert alert) => Refuse(out alert);

            public bool TryCreatePatient(uint userId, string lastName, string firstName, string middleName, out Alert alert) => Refuse(out alert);

            public bool TryCreateDoctor(string email, string lastName, string firstName, string middleName, out Alert alert) => Refuse(out alert);

            public bool TryCreateDoctor(uint userId, string lastName, string firstName, string middleName, out Alert alert) => Refuse(out alert);

            /// <summary>
            /// Both role lists are empty, so the known user has neither role and Send goes on to
            /// try to create a profile.
            /// </summary>
            public bool TryGetAllRulesByUserIdFromUMKB(uint userId, out List<uint> patientRules, out List<uint> doctorRules, out Alert alert)
            {
                patientRules = new List<uint>();
                doctorRules = new List<uint>();
                alert = Alert.GetOk();
                return true;
            }

            /// <summary>
            /// Every create overload ends here with an internal-error alert that carries Refusal.
            /// </summary>
            private static bool Refuse(out Alert alert)
            {
                alert = Alert.GetInternalError(Refusal);
                return false;
            }
        }

        [Fact]
        public async Task SendWithoutUserTypeOrEmailIsRefused()
        {
            // A request without userType gets 400.
            Assert.Equal("400", (await Post("Send", new { email = "someone@clinic.test", password = "first" })).Code());
            // An email that is only whitespace gets 400.
            Assert.Equal("400", (await Post("Send", new { userType = 1, email = " ", password = "first" })).Code());
        }

        [Fact]
        public async Task WrongCodeOrPasswordIsRefused()
        {
            var email = Guid.NewGuid().ToString("N") + "@clinic.test";
            await Post("Send", new { userType = 1, email, password = "first" });
            // The code is read before confirmation so that it can be reused on the following
            // lines.
            var code = LastCode(email);

            // Before ConfirmEmail, even the correct password is refused with 403.
            Assert.Equal("403", (await Post("Authorization", new { email, password = "first" })).Code());
            // Picks a value that surely differs from the issued code: 100001 if the code is
            // 100000, otherwise 100000.
            Assert.Equal("400", (await Post("ConfirmEmail", new { email, code = code == "100000" ? "100001" : "100000" })).Code());
            Assert.Equal("200", (await Post("ConfirmEmail", new { email, code })).Code());
            Assert.Equal("403", (await Post("Authorization", new { email, password = "wrong" })).Code());
            // The code that confirmed the email cannot also be used to reset the password, so the
            // reset gets 400.
            Assert.Equal("400", (await Post("ResetPassword", new { email, code, password = "second" })).Code());
        }
    }
}
