/*
 * Builds the web host. It creates the settings, key checker, sign-in service and cache by hand and
 * stops startup if the cache container cannot be made. It then registers these objects as
 * singletons beside the transfer, utility and request types, maps the controllers and runs.
 */
using System;
using Authentication;
using Authentication.Interfaces;
using EMCAdapter.Api.Authorization;
using EMCAdapter.Api.Authorization.External;
using EMCAdapter.Base.Interfaces;
using EMCAdapter.Core.Common;
using EMCAdapter.Core.Methods;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

var builder = WebApplication.CreateBuilder(args);

// Every setting comes from the environment; a missing one stops the start with its name.
var config = new ConfigService();
var checkKeysApi = new CheckKeysApi(config.UmkbCoreApi, Environment.GetEnvironmentVariable("EMC_ADAPTER_APPLICATION_TYPE"));
var authentication = new AuthenticationService();
config.Authentication = authentication;

var cacheManager = new CacheManager();
// Done before Build, so a failed container ends startup with its error text instead of at the
// first request.
if (!cacheManager.TryCreateNewContainer(out string error))
    throw new InvalidOperationException(error);

builder.Services.AddSingleton(config);
builder.Services.AddSingleton(checkKeysApi);
// This one instance backs all three sign-in interfaces and is the same object already set on
// config.Authentication.
builder.Services.AddSingleton<IAuthorization>(authentication);
builder.Services.AddSingleton<ILKRegistration>(authentication);
builder.Services.AddSingleton<IRecovery>(authentication);
builder.Services.AddSingleton<ICacheManager>(cacheManager);
builder.Services.AddSingleton<ITransferrer, Transferrer>();
builder.Services.AddSingleton<IFrontTransferrer, FrontTransferrer>();
builder.Services.AddSingleton<EFDTSLUtility>();
builder.Services.AddSingleton<RequestManager>();
builder.Services.AddControllers();

var app = builder.Build();
app.MapControllers();
app.Run();

public partial class Program
{
}
