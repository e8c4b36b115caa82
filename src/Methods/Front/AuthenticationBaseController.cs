/*
 * Front-end authentication, registration and password recovery operations, exposed as protected
 * methods that only derived controllers can call. Most methods convert the incoming front request
 * to the matching personal-cabinet request type by an explicit cast, await the injected
 * authorization, registration or recovery service, and cast the reply back to the front response
 * type. Authorization also builds a Device from the current HTTP request before calling the
 * service. Send has its own branching. It looks the email up through the transferrer. A new email
 * gets a confirmation code sent and a patient or doctor profile created. An existing user gets the
 * requested role added only if they do not already hold it.
 */
using Authentication.Interfaces;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;
using EMCAdapter.Base.Interfaces;
using Authentication.Models.Api.Request;
using EMCAdapter.Api.Models.Request.Front.Auth;
using RequestGetConfirmEmail = EMCAdapter.Api.Models.Request.Front.Auth.RequestGetConfirmEmail;
using EMCAdapter.Api.Models.Response.Front.Auth;
using EMCAdapter.Base.Enums;
using Alert = UMKBCoreAPI.Models.Api.Responses.Alert;

namespace EMCAdapter.Api.Methods.Front
{
    public class AuthenticationBaseController : ControllerBase
    {
        /// <summary>
        /// Header read by Authorization to fill Device.Browser.
        /// </summary>
        private const string headerUserAgent = "User-Agent";

        private readonly ILogger _logger;
        private readonly IAuthorization _authorization;
        private readonly ILKRegistration _registration;
        private readonly IRecovery _recovery;
        /// <summary>
        /// Used only by Send, for the email lookup, the role lists and profile creation.
        /// </summary>
        private readonly IFrontTransferrer _transferrer;
        
        public AuthenticationBaseController(ILogger logger, IAuthorization authorization, ILKRegistration registration, IRecovery recovery, IFrontTransferrer transferrer)
        {
            _logger = logger;
            _authorization = authorization;
            _registration = registration;
            _recovery = recovery;
            _transferrer = transferrer;
        }

        #region

        /// <summary>
        /// Авторизация
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        protected async Task<ResponseAuthorization> Authorization(RequestAuthorization request)
        {
            // Casting the header's StringValues to string gives null when the header is absent and
            // a comma-joined string when it repeats.
            var browserInfo = (string)HttpContext.Request.Headers[headerUserAgent];
            // RemoteIpAddress is dereferenced directly, so a connection without a remote address
            // throws here before the service is called.
            var deviceIp = HttpContext.Connection.RemoteIpAddress.ToString();
            // Device id and model are always sent empty; only the browser and IP come from the
            // request.
            var deviceId = string.Empty;
            var deviceModel = string.Empty;

            var device = new Device
            {
                DeviceId = deviceId,
                Browser = browserInfo,
                DeviceModel = deviceModel,
                IpAddress = deviceIp
            };

            // The front request is cast to the service request type, and the service result is
            // cast back to the front response type.
            return (ResponseAuthorization)await _authorization.LKAuthorizationAsync((RequestLKAuthorization)request, device);
        }

        /// <summary>
        /// Проверка авторизации
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        protected async Task<ResponseAuthCheck> AuthCheck(RequestAuthCheck request)
        {
            // Straight pass-through to the authorization service, with the same cast in and out as
            // Authorization.
            return (ResponseAuthCheck)await _authorization.LKAuthCheckAsync((RequestLKAuthCheck)request);
        }

        /// <summary>
        /// Выход из авторизованной системы
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        protected async Task<ResponseAuthExit> AuthExit(RequestAuthExit request)
        {
            // Straight pass-through; no device data is gathered for exit.
            return (ResponseAuthExit)await _authorization.LKAuthExitAsync((RequestLKAuthExit)request);
        }

        #endregion

        #region Регистрация

        /// <summary>
        /// Отправка кода подтверждения на почту
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        protected async Task<ResponseSend> Send(RequestSend request)
        {
            // Only Patient and Doctor pass. Any other type gets a bad request before the email is
            // looked up.
            if (request.UserType != UserType.Patient && request.UserType != UserType.Doctor)
            {
                return new ResponseSend
                {
                    Alert = Alert.GetBadRequest("Не корректный тип пользователя!")
                };
            }

            // A false result has two meanings. A non-null alert is a lookup failure and is
            // returned as is. A null alert means no user has this email, so the registration
            // branch below runs.
            if (!_transferrer.TryGetUserInfoByEmail(request.Email, out var userId, out Alert alert))
            {
                if (alert != null)
                {
                    return new ResponseSend
                    {
                        Alert = alert
                    };
                }

                // For a new email the confirmation code is sent first, and the profile is created
                // only after a successful send.
                switch (request.UserType)
                {
                    case UserType.Patient:
                        {
                            var result = (ResponseSend)await _registration.LKSendAsync((RequestLKSend)request);

                            // Either a "200" code or a "success" level counts as a successful
                            // send. A code of "200" with another level still creates the profile.
                            if(result.Alert.Code == "200" || result.Alert.Level == "success")
                            {
                                // A profile that was not made returns its alert instead of the
                                // send result.
                                if (!_transferrer.TryCreatePatient(request.Email, request.LastName, request.FirstName, request.MiddleName, out alert))
                                {
                                    return new ResponseSend
                                    {
                                        Alert = alert
                                    };
                                }
                            }
                            
                            // A failed send is returned unchanged and no patient profile is made.
                            return result;
                        }
                    case UserType.Doctor:
                        {
                            var result = (ResponseSend)await _registration.LKSendAsync((RequestLKSend)request);
                            
                            if(result.Alert.Code == "200" || result.Alert.Level == "success")
                            {
                                // Same as the patient branch: a doctor profile made from the email
                                // and name fields, with its alert returned if creation fails.
                                if (!_transferrer.TryCreateDoctor(request.Email, request.LastName, request.FirstName, request.MiddleName, out alert))
                                {
                                    return new ResponseSend
                                    {
                                        Alert = alert
                                    };
                                }
                            }
                            // Without a successful send, no doctor profile is created.
                            return result;
                        }
                    default: return new ResponseSend
                    {
                        Alert = alert
                    };
                }
            }

            // The email belongs to an existing user, so both role lists are loaded by user id to
            // see which roles the user already holds.
            if (!_transferrer.TryGetAllRulesByUserIdFromUMKB(userId, out var patientRules, out var doctorRules, out alert))
            {
                return new ResponseSend
                {
                    Alert = alert
                };
            }

            switch (request.UserType)
            {
                case UserType.Patient:
                    {
                        // A null or empty list both mean the user is not yet a patient. One or
                        // more rules means the user is already registered as a patient and is
                        // refused.
                        if (patientRules != null && patientRules.Count > 0)
                        {
                            return new ResponseSend
                            {
                                Alert = UMKBCoreAPI.Models.Api.Responses.Alert.GetBadRequest("Пользователь уже зарегестрирован!")
                            };
                        }

                        // The existing account gets the new role by its user id, with no new code
                        // sent; a failed create returns its alert.
                        if (!_transferrer.TryCreatePatient(userId, request.LastName, request.FirstName, request.MiddleName, out alert))
                        {
                            return new ResponseSend
                            {
                                Alert = alert
                            };
                        }

                        // No call is made to the registration service here, so the reply is a
                        // plain OK rather than a send result.
                        return new ResponseSend
                        {
                            Alert = UMKBCoreAPI.Models.Api.Responses.Alert.GetOk()
                        };
                    }
                case UserType.Doctor:
                    {
                        // Same test for the doctor role. For example, a user with patient rules
                        // but an empty doctor list may still register as a doctor.
                        if (doctorRules != null && doctorRules.Count > 0)
                        {
                            return new ResponseSend
                            {
                                Alert = UMKBCoreAPI.Models.Api.Responses.Alert.GetBadRequest("Пользователь уже зарегестрирован!")
                            };
                        }

                        if (!_transferrer.TryCreateDoctor(userId, request.LastName, request.FirstName, request.MiddleName, out alert))
                        {
                            return new ResponseSend
                            {
                                Alert = alert
                            };
                        }

                        // Success for an existing user adding the doctor role; no confirmation
                        // code is involved.
                        return new ResponseSend
                        {
                            Alert = UMKBCoreAPI.Models.Api.Responses.Alert.GetOk()
                        };
                    }
                default: return new ResponseSend
                {
                    Alert = UMKBCoreAPI.Models.Api.Responses.Alert.GetInternalError()
                };

            }
        }

        /// <summary>
        /// Подтверждение Email
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        protected async Task<ResponseConfirmEmail> ConfirmEmail(RequestConfirmEmail request)
        {
            // Pass-through to the registration service with the usual cast in and out.
            return (ResponseConfirmEmail)await _registration.LKConfirmEmailAsync((RequestLKConfirmEmail)request);
        }

        /// <summary>
        /// Получение кода смены Email для подтверждения на старую почту
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        protected async Task<ResponseGetConfirmEmail> GetConfirmEmail(RequestGetConfirmEmail request)
        {
            // Pass-through; the request type is the one aliased at the top of the file to the
            // front auth model.
            return (ResponseGetConfirmEmail)await _registration.LKGetConfirmEmailAsync((RequestLKGetConfirmEmail)request);
        }

        /// <summary>
        /// Регистрация анонимного пользователя
        /// </summary>
        protected async Task<ResponseRegistrationAnonymousUser> RegistrationAnonymousUser()
        {
            // Takes no input; the registration service builds the anonymous user itself.
            return (ResponseRegistrationAnonymousUser)await _registration.LKRegistrationAnonymousUserAsync();
        }

        #endregion

        #region Восстановление

        /// <summary>
        /// Отправка кода подтверждения на почту при восстановлении доступа к аккаунту
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        protected async Task<ResponseRecovery> Recovery(RequestRecovery request)
        {
            // Pass-through to the recovery service.
            return (ResponseRecovery)await _recovery.LKRecoveryAsync((RequestLKRecovery)request);
        }

        /// <summary>
        /// Меняет пароль при восстановлении
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        protected async Task<ResponseResetPassword> ResetPassword(RequestResetPassword request)
        {
            // Pass-through to the recovery service for a password reset.
            return (ResponseResetPassword)await _recovery.LKResetPasswordAsync((RequestLKResetPassword)request);
        }

        /// <summary>
        /// Меняет пароль от аккаунта
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        protected async Task<ResponseChangePassword> ChangePassword(RequestChangePassword request)
        {
            // Pass-through to the recovery service for a password change.
            return (ResponseChangePassword)await _recovery.LKChangePasswordAsync((RequestLKChangePassword)request);
        }

        #endregion
    }
}
