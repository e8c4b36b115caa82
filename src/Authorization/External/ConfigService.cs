/*
 * Builds one configuration object from environment variables that serves the authentication, UMKB
 * core API and logging settings. The constructor checks UrlUMKB, ServiceNumber and ParentId in
 * that order and throws on the first bad one, so no partly filled instance is returned. It then
 * builds the UMKB client from the checked URL and sets a fixed timeout. Authentication and NLogger
 * are left for callers to assign.
 */
using System;
using Authentication.Interfaces;
using Authentication.Interfaces.Configurations;
using UMKBCoreAPI.DI.Iterfaces;
using SM.NLogger.Interfaces;

namespace EMCAdapter.Api.Authorization.External
{
    /// <inheritdoc cref="IConfigAuthentication"/>
    public class ConfigService :  IConfigAuthentication, IConfigUmkbCoreApi, IConfigNLogger
    {
        /// <inheritdoc />
        public ConfigService()
        {
            var urlUmkb = Environment.GetEnvironmentVariable("UrlUMKB");
            // An empty or blank value is rejected, as is a missing variable.
            if (string.IsNullOrWhiteSpace(urlUmkb))
                throw new ArgumentNullException("docker environment param " + "UrlUMKB is bad");
            UrlUmkb = urlUmkb;

            // Parsing fails on a missing variable, on a negative value such as "-1", and on values
            // above uint.MaxValue.
            if (!uint.TryParse(Environment.GetEnvironmentVariable("ServiceNumber"), out var serviceNumber))
                throw new ArgumentNullException("docker environment param " + nameof(ServiceNumber) + " is bad");
            ServiceNumber = serviceNumber;


            if (!int.TryParse(Environment.GetEnvironmentVariable("ParentId"), out var parentId))
                throw new ArgumentNullException("docker environment param " + nameof(ParentId) + " is bad");
            ParentId = parentId;
            
            DebugMode = true;

            var config = new ConfigLicense();
            KeyAuthentication = config;
            
            // Must come after UrlUmkb is assigned, because the client is built from that property.
            UmkbCoreApi = new UMKBCoreAPI.Api.UmkbApiWeb(UrlUmkb);
            // The five-argument TimeSpan takes days, hours, minutes, seconds and milliseconds, so
            // this is 100 ms.
            TimeOut = new TimeSpan(0,0,0,0,100);

        }
        
        /// <inheritdoc />
        public Authentication.Interfaces.IService Authentication { get; set; }

        /// <inheritdoc cref="IConfigAuthentication" />
        public IKeyAuthentication KeyAuthentication { get; set; }

        /// <inheritdoc />
        public uint ServiceNumber { get; }

        /// <inheritdoc />
        public int ParentId { get; }

        /// <inheritdoc />
        public UMKBCoreAPI.Interfaces.IUmkbApiInterface UmkbCoreApi { get; set; }

        /// <inheritdoc />
        public string UrlUmkb { get; }

        /// <inheritdoc />
        public TimeSpan? TimeOut { get; }

        /// <inheritdoc />
        public SM.NLogger.Interfaces.IService NLogger { get; set; }
        
        /// <inheritdoc />
        public bool DebugMode { get; }

    }
}
