// Stand-in for the sign-in service (a remote server reached through the sign-in library). Accounts,
// codes and auth keys live in memory; a confirmation code is written to the console instead of
// being e-mailed.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Authentication.Interfaces;
using Authentication.Models.Api.Request;
using Authentication.Models.Api.Response;
using Authentication.Models.Api.Shared;
using UMKBCoreAPI.Models.Api.Responses;

namespace Authentication
{
    public class AuthenticationService : IService, IAuthorization, ILKRegistration, IRecovery
    {
        private class Account
        {
            public string Password;
            public bool Confirmed;
            public string Code;
        }

        private readonly object _lock = new object();
        private readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> _authKeys = new Dictionary<string, string>();

        public Task<ResponseLKSend> LKSendAsync(RequestLKSend request)
        {
            lock (_lock)
            {
                if (string.IsNullOrWhiteSpace(request.Email) || string.IsNullOrWhiteSpace(request.Password))
                    return Task.FromResult(new ResponseLKSend { Alert = Alert.GetBadRequest("Не указаны почта или пароль!") });
                if (_accounts.TryGetValue(request.Email, out var account) && account.Confirmed)
                    return Task.FromResult(new ResponseLKSend { Alert = Alert.GetBadRequest("Пользователь уже зарегестрирован!") });

                _accounts[request.Email] = new Account { Password = request.Password, Code = IssueCode(request.Email) };
                return Task.FromResult(new ResponseLKSend { Alert = Alert.GetOk() });
            }
        }

        public Task<ResponseLKConfirmEmail> LKConfirmEmailAsync(RequestLKConfirmEmail request)
        {
            lock (_lock)
            {
                if (!TryTakeCode(request.Email, request.Code, out var account))
                    return Task.FromResult(new ResponseLKConfirmEmail { Alert = Alert.GetBadRequest("Не верный код подтверждения!") });

                account.Confirmed = true;
                return Task.FromResult(new ResponseLKConfirmEmail { Alert = Alert.GetOk() });
            }
        }

        public Task<ResponseLKGetConfirmEmail> LKGetConfirmEmailAsync(RequestLKGetConfirmEmail request)
            => Task.FromResult(new ResponseLKGetConfirmEmail { Alert = IssueCodeForKnown(request.Email) });

        public Task<ResponseLKRegistrationAnonymousUser> LKRegistrationAnonymousUserAsync()
        {
            var data = new ProtocolRegistrationAnonymousUser
            {
                Login = "anonymous-" + Guid.NewGuid().ToString("N"),
                Password = Guid.NewGuid().ToString("N")
            };

            lock (_lock)
                _accounts[data.Login] = new Account { Password = data.Password, Confirmed = true };

            return Task.FromResult(new ResponseLKRegistrationAnonymousUser { Alert = Alert.GetOk(), Data = data });
        }

        public Task<ResponseLKAuthorization> LKAuthorizationAsync(RequestLKAuthorization request, Device device)
        {
            lock (_lock)
            {
                if (string.IsNullOrWhiteSpace(request.Email) || !_accounts.TryGetValue(request.Email, out var account)
                    || !account.Confirmed || account.Password != request.Password)
                    return Task.FromResult(new ResponseLKAuthorization { Alert = Alert.GetForbidden("Не верные почта или пароль!") });

                var authKey = Guid.NewGuid().ToString("N");
                _authKeys[authKey] = request.Email;
                return Task.FromResult(new ResponseLKAuthorization
                {
                    Alert = Alert.GetOk(),
                    Data = new ProtocolAuthorization { AuthKey = authKey }
                });
            }
        }

        public Task<ResponseLKAuthCheck> LKAuthCheckAsync(RequestLKAuthCheck request)
        {
            lock (_lock)
                return Task.FromResult(new ResponseLKAuthCheck { Alert = IsLive(request.AuthKey) ? Alert.GetOk() : Alert.GetForbidden() });
        }

        public Task<ResponseLKAuthExit> LKAuthExitAsync(RequestLKAuthExit request)
        {
            lock (_lock)
                return Task.FromResult(new ResponseLKAuthExit { Alert = request.AuthKey != null && _authKeys.Remove(request.AuthKey) ? Alert.GetOk() : Alert.GetForbidden() });
        }

        public Task<ResponseLKRecovery> LKRecoveryAsync(RequestLKRecovery request)
            => Task.FromResult(new ResponseLKRecovery { Alert = IssueCodeForKnown(request.Email) });

        public Task<ResponseLKResetPassword> LKResetPasswordAsync(RequestLKResetPassword request)
        {
            lock (_lock)
            {
                if (string.IsNullOrWhiteSpace(request.Password) || !TryTakeCode(request.Email, request.Code, out var account))
                    return Task.FromResult(new ResponseLKResetPassword { Alert = Alert.GetBadRequest("Не верный код или пароль!") });

                account.Password = request.Password;
                account.Confirmed = true;
                return Task.FromResult(new ResponseLKResetPassword { Alert = Alert.GetOk() });
            }
        }

        public Task<ResponseLKChangePassword> LKChangePasswordAsync(RequestLKChangePassword request)
        {
            lock (_lock)
            {
                if (!IsLive(request.AuthKey))
                    return Task.FromResult(new ResponseLKChangePassword { Alert = Alert.GetForbidden() });

                var account = _accounts[_authKeys[request.AuthKey]];
                if (account.Password != request.OldPassword || string.IsNullOrWhiteSpace(request.NewPassword))
                    return Task.FromResult(new ResponseLKChangePassword { Alert = Alert.GetForbidden("Не верный пароль!") });

                account.Password = request.NewPassword;
                return Task.FromResult(new ResponseLKChangePassword { Alert = Alert.GetOk() });
            }
        }

        private bool IsLive(string authKey)
            => authKey != null && _authKeys.ContainsKey(authKey);

        private Alert IssueCodeForKnown(string email)
        {
            lock (_lock)
            {
                if (string.IsNullOrWhiteSpace(email) || !_accounts.TryGetValue(email, out var account))
                    return Alert.GetBadRequest("Пользователь не найден!");

                account.Code = IssueCode(email);
                return Alert.GetOk();
            }
        }

        private bool TryTakeCode(string email, string code, out Account account)
        {
            if (string.IsNullOrWhiteSpace(email) || !_accounts.TryGetValue(email, out account)
                || account.Code == null || account.Code != code)
            {
                account = null;
                return false;
            }

            account.Code = null;
            return true;
        }

        private static string IssueCode(string email)
        {
            var code = RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
            Console.WriteLine($"Код подтверждения для {email}: {code}");
            return code;
        }
    }
}
