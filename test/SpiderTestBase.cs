/*
 * Each test class instance starts its own application on a new temporary SQLite file and removes
 * it on Dispose. Because xUnit creates an instance per test, every test gets a fresh database. All
 * services come from one scope, so the context the helpers save through is the one the
 * repositories query. The creation helpers save at once because managers look earlier records up
 * in the database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Modularity;
using QuaviNia.XTime.Site.Site;
using QuaviNia.XTime.Spider.EntityFrameworkCore;
using QuaviNia.XTime.Spider.Enum;
using QuaviNia.XTime.Spider.Spider;
using QuaviNia.XTime.Spider.Spider.Manager;

namespace QuaviNia.XTime.Spider.Tests;

/// <summary>
/// Only pulls in the EF Core module and its dependencies.
/// </summary>
[DependsOn(typeof(SpiderEntityFrameworkCoreModule))]
public class SpiderTestModule : AbpModule
{
}

/// <summary>
/// Starts the module as a host does, on a fresh SQLite file named through the "Spider" connection
/// string.
/// </summary>
public abstract class SpiderTestBase : IDisposable
{
    /// <summary>
    /// The GUID in the name keeps concurrently running test classes on separate files.
    /// </summary>
    private readonly string _databasePath = Path.Combine(Path.GetTempPath(), $"spider-test-{Guid.NewGuid():N}.db");
    private readonly IAbpApplicationWithInternalServiceProvider _application;
    private readonly IServiceScope _scope;

    protected SpiderTestBase()
    {
        // Replacing the configuration means no appsettings file is read. The key
        // ConnectionStrings:Spider is what GetConnectionString("Spider") returns.
        _application = AbpApplicationFactory.Create<SpiderTestModule>(options => options.Services.ReplaceConfiguration(
            new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ConnectionStrings:Spider"] = $"Data Source={_databasePath}",
                ["Abp:Telemetry:IsEnabled"] = "false"
            }).Build()));
        // Initialization creates the tables in the new file.
        _application.Initialize();
        _scope = _application.ServiceProvider.CreateScope();
    }

    protected T Get<T>() => _scope.ServiceProvider.GetRequiredService<T>();

    /// <summary>
    /// Resolved on each use, but the scope returns the same context every time.
    /// </summary>
    protected SpiderDbContext Db => Get<SpiderDbContext>();

    /// <summary>
    /// Each call adds a new channel with a new site id, so source sites never share a channel.
    /// </summary>
    protected Channels AddChannel()
    {
        var channel = new Channels(Guid.NewGuid(), Guid.NewGuid());
        Get<ChannelsRepository>().Add(channel);
        return channel;
    }

    protected async Task<T> SaveAsync<T>(T entity) where T : class
    {
        Db.Add(entity);
        await Db.SaveChangesAsync();
        return entity;
    }

    protected async Task<SourceSites> CreateSourceSiteAsync(string code)
    {
        return await SaveAsync(await Get<SourceSitesManager>().CreateAsync(AddChannel().Id, "站点", code, "https://example.com", null, null));
    }

    protected async Task<PreContents> CreatePreContentAsync(Guid sourceSiteId, string code)
    {
        return await SaveAsync(await Get<PreContentsManager>().CreateAsync(
            sourceSiteId, "标题", code, "https://example.com/1", null, null, PreContentStatus.Normal, DealStatus.Undealt));
    }

    public void Dispose()
    {
        // The scope is disposed before the application that owns its provider.
        _scope.Dispose();
        _application.Shutdown();
        _application.Dispose();
        // Pooled connections can keep the file open; clearing them lets the Delete succeed.
        SqliteConnection.ClearAllPools();
        File.Delete(_databasePath);
    }
}
