/*
 * Checks that starting the module resolves the three managers and the setting definition provider,
 * and that a saved source site is found in the prefixed table.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Spider.Settings;
using QuaviNia.XTime.Spider.Spider.Manager;
using Xunit;

namespace QuaviNia.XTime.Spider.Tests;

public class SpiderModuleTests : SpiderTestBase
{
    [Fact]
    public void Start_ResolvesManagersAndSettingDefinitionProvider()
    {
        Assert.NotNull(Get<SourceSitesManager>());
        Assert.NotNull(Get<PreContentsManager>());
        Assert.NotNull(Get<PreContentInfosManager>());
        Assert.NotNull(Get<SpiderSettingDefinitionProvider>());
    }

    [Fact]
    public async Task Store_ReadsSavedSourceSiteBackFromPrefixedTable()
    {
        var sourceSite = await CreateSourceSiteAsync("site-a");

        // SqlQuery for a scalar type reads a column named Value, hence the alias. The interpolated
        // code is sent as a parameter.
        var titles = await Db.Database
            .SqlQuery<string>($"SELECT \"Title\" AS \"Value\" FROM \"SpiderSourceSites\" WHERE \"Code\" = {sourceSite.Code}")
            .ToListAsync();

        Assert.Equal(sourceSite.Title, titles.Single());
    }
}
