/*
 * Loads ten required keys from environment variables when constructed and exposes them as
 * read-only properties through IKeyAuthentication. Each variable is read, checked and stored in
 * turn, so the first missing or blank one stops construction with an exception naming it, and no
 * instance ever holds only some of the keys. Values never change after construction.
 */
using System;
using Authentication.Interfaces;

namespace EMCAdapter.Api.Authorization.External
{
    /// <summary>
    /// The class and its constructor are both internal, so only this assembly can create it, and
    /// each new instance reads the environment again.
    /// </summary>
    internal class ConfigLicense : IKeyAuthentication
    {
        internal ConfigLicense()
        {
            // A null lookup becomes an empty string so that one whitespace test covers unset,
            // empty and blank variables alike.
            var KeyApiRecovery = System.Environment.GetEnvironmentVariable("KeyApiRecovery") ?? string.Empty;
            // nameof gives the local's name, which equals the environment variable's name here, so
            // the text identifies the bad setting; the single-string ArgumentNullException
            // constructor stores that text as the parameter name.
            if (string.IsNullOrWhiteSpace(KeyApiRecovery))
                throw new ArgumentNullException($"docker environment param {nameof(KeyApiRecovery)} is bad");
            this.KeyApiRecovery = KeyApiRecovery;

            // The remaining keys repeat the read, validate and assign steps; their order decides
            // which absent variable gets reported when several are missing.
            var KeyApiResetPassword = System.Environment.GetEnvironmentVariable("KeyApiResetPassword") ?? string.Empty;
            if (string.IsNullOrWhiteSpace(KeyApiResetPassword))
                throw new ArgumentNullException($"docker environment param {nameof(KeyApiResetPassword)} is bad");
            this.KeyApiResetPassword = KeyApiResetPassword;

            var KeyApiChangePassword = System.Environment.GetEnvironmentVariable("KeyApiChangePassword") ?? string.Empty;
            if (string.IsNullOrWhiteSpace(KeyApiChangePassword))
                throw new ArgumentNullException($"docker environment param {nameof(KeyApiChangePassword)} is bad");
            this.KeyApiChangePassword = KeyApiChangePassword;

            var KeyApiRegistrationAnonymousUser = System.Environment.GetEnvironmentVariable("KeyApiRegistrationAnonymousUser") ?? string.Empty;
            if (string.IsNullOrWhiteSpace(KeyApiRegistrationAnonymousUser))
                throw new ArgumentNullException($"docker environment param {nameof(KeyApiRegistrationAnonymousUser)} is bad");
            this.KeyApiRegistrationAnonymousUser = KeyApiRegistrationAnonymousUser;

            var KeyApiSend = System.Environment.GetEnvironmentVariable("KeyApiSend") ?? string.Empty;
            if (string.IsNullOrWhiteSpace(KeyApiSend))
                throw new ArgumentNullException($"docker environment param {nameof(KeyApiSend)} is bad");
            this.KeyApiSend = KeyApiSend;

            var KeyApiConfirmEmail = System.Environment.GetEnvironmentVariable("KeyApiConfirmEmail") ?? string.Empty;
            if (string.IsNullOrWhiteSpace(KeyApiConfirmEmail))
                throw new ArgumentNullException($"docker environment param {nameof(KeyApiConfirmEmail)} is bad");
            this.KeyApiConfirmEmail = KeyApiConfirmEmail;

            var KeyApiGetConfirmEmail = System.Environment.GetEnvironmentVariable("KeyApiGetConfirmEmail") ?? string.Empty;
            if (string.IsNullOrWhiteSpace(KeyApiGetConfirmEmail))
                throw new ArgumentNullException($"docker environment param {nameof(KeyApiGetConfirmEmail)} is bad");
            this.KeyApiGetConfirmEmail = KeyApiGetConfirmEmail;

            var KeyApiAuthorization = System.Environment.GetEnvironmentVariable("KeyApiAuthorization") ?? string.Empty;
            if (string.IsNullOrWhiteSpace(KeyApiAuthorization))
                throw new ArgumentNullException($"docker environment param {nameof(KeyApiAuthorization)} is bad");
            this.KeyApiAuthorization = KeyApiAuthorization;

            var KeyApiGetSemantic = System.Environment.GetEnvironmentVariable("KeyApiGetSemantic") ?? string.Empty;
            if (string.IsNullOrWhiteSpace(KeyApiGetSemantic))
                throw new ArgumentNullException($"docker environment param {nameof(KeyApiGetSemantic)} is bad");
            this.KeyApiGetSemantic = KeyApiGetSemantic;

            var KeyApiGetNameDB = System.Environment.GetEnvironmentVariable("KeyApiGetNameDB") ?? string.Empty;
            if (string.IsNullOrWhiteSpace(KeyApiGetNameDB))
                throw new ArgumentNullException($"docker environment param {nameof(KeyApiGetNameDB)} is bad");
            this.KeyApiGetNameDB = KeyApiGetNameDB;
        }

        /// <summary>
        /// Getter-only auto-properties can be assigned only in the constructor, so each value stays
        /// fixed for the instance's lifetime.
        /// </summary>
        public string KeyApiAuthorization { get;}

        public string KeyApiRecovery { get; }

        public string KeyApiResetPassword { get; }

        public string KeyApiChangePassword { get; }

        public string KeyApiSend { get; }

        public string KeyApiConfirmEmail { get; }

        public string KeyApiGetConfirmEmail { get; }

        public string KeyApiRegistrationAnonymousUser { get; }

        public string KeyApiGetSemantic { get; }

        public string KeyApiGetNameDB { get; }
    }
}
