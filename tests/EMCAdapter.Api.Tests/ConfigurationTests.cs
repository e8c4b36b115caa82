/*
 * Builds ConfigService from the variables that ServiceFactory.SetEnvironment writes and checks two
 * things. First, construction fails on a missing or bad variable and names it. Second,
 * CheckKeysApi decides access through the billing client that ConfigService exposes. Each test
 * constructs its own ConfigService, so a key granted with Billing.Grant in one test does not carry
 * into another.
 */
using System;
using EMCAdapter.Api.Authorization;
using EMCAdapter.Api.Authorization.External;
using UMKBCoreAPI.Interfaces;
using UMKBCoreAPI.Models.Api.Responses;
using Xunit;

namespace EMCAdapter.Api.Tests
{
    /// <summary>
    /// ConfigService's start-up checks, and CheckKeysApi over the billing client that ConfigService
    /// creates.
    /// </summary>
    public class ConfigurationTests
    {
        private readonly IUmkbApiInterface _umkbCoreApi;

        public ConfigurationTests()
        {
            // Rewrites every variable first, in case an earlier test left one changed.
            ServiceFactory.SetEnvironment();
            _umkbCoreApi = new ConfigService().UmkbCoreApi;
        }

        [Theory]
        [InlineData("UrlUMKB", " ")]
        [InlineData("ServiceNumber", "-1")]
        [InlineData("ParentId", null)]
        [InlineData("KeyApiGetNameDB", "")]
        public void MissingOrBadVariableStopsConstructionAndIsNamed(string variable, string value)
        {
            // Setting null removes the variable. Whitespace, -1 and an empty string are also
            // expected to make the constructor throw ArgumentNullException with the variable's
            // name in the message.
            Environment.SetEnvironmentVariable(variable, value);
            try
            {
                var exception = Assert.Throws<ArgumentNullException>(() => new ConfigService());
                Assert.Contains(variable, exception.Message);
            }
            finally
            {
                // The environment belongs to the whole process, so it is restored even when the
                // assertion fails.
                ServiceFactory.SetEnvironment();
            }
        }

        [Fact]
        public void NoCredentialIsForbiddenWithoutAskingBilling()
        {
            var checkKeysApi = new CheckKeysApi(_umkbCoreApi, CheckKeysApi.EMC_ADAPTER_APPLICATION_TYPE);

            // With a whitespace key and no authKey, the check returns false with 403 and the
            // forbidden message.
            Assert.False(checkKeysApi.CheckWriteRecord(" ", null, out Alert alert));
            Assert.Equal("403", alert.Code);
            Assert.Equal("Запрещено.", alert.Message);
        }

        [Fact]
        public void UnpaidKeyGetsBillingsRefusalAndGrantedKeyPasses()
        {
            var checkKeysApi = new CheckKeysApi(_umkbCoreApi, CheckKeysApi.EMC_ADAPTER_APPLICATION_TYPE);

            // Before the grant, billing's own refusal message comes back in the alert.
            Assert.False(checkKeysApi.CheckReadRecordByDate("paid", null, out Alert alert));
            Assert.Equal("Нет оплаченного доступа", alert.Message);

            _umkbCoreApi.Billing.Grant("paid", 1);
            Assert.True(checkKeysApi.CheckReadRecordByDate("paid", null, out alert));
            Assert.Equal("200", alert.Code);
        }

        [Fact]
        public void WithKeyAndAuthKeyOnlyTheAuthKeyCounts()
        {
            var checkKeysApi = new CheckKeysApi(_umkbCoreApi, CheckKeysApi.SMART_EMC_APPLICATION_TYPE);
            _umkbCoreApi.Billing.Grant("paid", 1);

            // For this application type the second argument (the authKey) decides. A granted key
            // in the first position fails, and a granted key in the second position passes.
            Assert.False(checkKeysApi.CheckFormalizeRecords("paid", "unpaid", out _));
            Assert.True(checkKeysApi.CheckFormalizeRecords("unpaid", "paid", out _));
        }

        [Fact]
        public void UserIdCheckReturnsTheGrantedUserAndNullOnRefusal()
        {
            var checkKeysApi = new CheckKeysApi(_umkbCoreApi, CheckKeysApi.SMART_EMC_APPLICATION_TYPE);
            _umkbCoreApi.Billing.Grant("auth-key", 42);

            // The user id recorded by Grant, 42, comes back through the out parameter.
            Assert.True(checkKeysApi.CheckGetPatientsByAuthKey(null, "auth-key", out uint? userId, out _));
            Assert.Equal(42u, userId);
            // On refusal the user id is set to null and the alert code is 403.
            Assert.False(checkKeysApi.CheckWriteProtocol("auth-key-unpaid", null, out userId, out Alert alert));
            Assert.Null(userId);
            Assert.Equal("403", alert.Code);
        }

        [Fact]
        public void UnknownApplicationTypeStopsConstruction()
        {
            // "smartemc" is not one of the known application types, so the constructor throws.
            Assert.Throws<Exception>(() => new CheckKeysApi(_umkbCoreApi, "smartemc"));
        }
    }
}
