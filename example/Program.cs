/*
 * Starts an ABP application over the Spider EF Core module, then builds a chain of records where
 * each step needs the id saved by the step before. The chain runs from an in-memory channel to a
 * source site, then to an item under that site, then to the item's body. Each manager only builds
 * its entity; this code adds and saves it. The tracker is then cleared and each record is read
 * back from SQLite and printed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Modularity;
using QuaviNia.XTime.Site.Site;
using QuaviNia.XTime.Spider.EntityFrameworkCore;
using QuaviNia.XTime.Spider.Enum;
using QuaviNia.XTime.Spider.Spider.Manager;

namespace QuaviNia.XTime.Spider.Example;

/// <summary>
/// Empty module whose DependsOn makes ABP configure and initialize the EF Core module and, through
/// it, the domain module.
/// </summary>
[DependsOn(typeof(SpiderEntityFrameworkCoreModule))]
public class SpiderExampleModule : AbpModule
{
}

/// <summary>
/// The host's part: starts the module, adds a channel, creates a source site, an item and its body
/// through the managers, saves them and prints what is read back.
/// </summary>
public static class Program
{
    public static async Task Main()
    {
        // Setting BasePath makes configuration files, and so the connection string, be looked up
        // next to the program rather than in the working directory.
        using var application = await AbpApplicationFactory.CreateAsync<SpiderExampleModule>(
            options => options.Configuration.BasePath = AppContext.BaseDirectory);
        // Module initialization creates the tables with EnsureCreated, so it must finish before
        // the DbContext is used.
        await application.InitializeAsync();

        // AddDbContext registers the context as scoped, so the repositories behind the managers
        // and db share one context within this scope.
        using var scope = application.ServiceProvider.CreateScope();
        var services = scope.ServiceProvider;
        var db = services.GetRequiredService<SpiderDbContext>();
        // Codes are unique, and the database file outlives a run.
        var code = Guid.NewGuid().ToString("N");

        // The repository is a singleton list, and the channel must be in it before a source site
        // is created; the tests expect an unknown channel id to be rejected.
        var channel = new Channels(Guid.NewGuid(), Guid.NewGuid());
        services.GetRequiredService<ChannelsRepository>().Add(channel);

        var sourceSite = await services.GetRequiredService<SourceSitesManager>()
            .CreateAsync(channel.Id, "Example site", code, "https://example.com", null, null);
        db.SourceSites.Add(sourceSite);
        // Saved now because the item manager looks the source site up in the database, and the
        // tests expect an unknown id to be rejected.
        await db.SaveChangesAsync();

        // Reusing the source site's code is allowed here; the tests treat item codes as unique
        // only within one source site.
        var preContent = await services.GetRequiredService<PreContentsManager>()
            .CreateAsync(sourceSite.Id, "Example item", code, "https://example.com/1", null, null, PreContentStatus.Normal, DealStatus.Undealt);
        db.PreContents.Add(preContent);
        await db.SaveChangesAsync();

        var preContentInfo = await services.GetRequiredService<PreContentInfosManager>()
            .CreateAsync(preContent.Id, "<p>Example body</p>");
        db.PreContentInfos.Add(preContentInfo);
        await db.SaveChangesAsync();

        // Without clearing, Single would hand back the tracked instances instead of values built
        // from the stored rows.
        db.ChangeTracker.Clear();
        var site = db.SourceSites.Single(x => x.Id == sourceSite.Id);
        Console.WriteLine($"SourceSite {site.Id} code {site.Code} channel {site.ChannelId} site {site.SiteId}");
        var item = db.PreContents.Single(x => x.Id == preContent.Id);
        Console.WriteLine($"PreContent {item.Id} code {item.Code} source site {item.SourceSiteId} channel {item.ChannelId} site {item.SiteId}");
        var info = db.PreContentInfos.Single(x => x.Id == preContentInfo.Id);
        Console.WriteLine($"PreContentInfo {info.Id} item {info.PreContentId} content {info.Content}");

        await application.ShutdownAsync();
    }
}
