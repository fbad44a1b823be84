/*
 * Tests SourceSitesManager. A source site takes its channel and site ids from a channel in the
 * in-memory repository. Empty or unknown channels and blank titles must be rejected, and codes
 * must be unique across every source site, not per channel.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp;
using QuaviNia.XTime.Site.Exceptions;
using QuaviNia.XTime.Spider.Spider.Manager;
using Xunit;

namespace QuaviNia.XTime.Spider.Tests;

public class SourceSitesManagerTests : SpiderTestBase
{
    [Fact]
    public async Task Create_TakesSiteAndChannelFromChannel()
    {
        var channel = AddChannel();

        // The last three arguments may be null at creation.
        var sourceSite = await Get<SourceSitesManager>().CreateAsync(channel.Id, "站点", "site-a", null, null, null);

        Assert.Equal(channel.Id, sourceSite.ChannelId);
        Assert.Equal(channel.SiteId, sourceSite.SiteId);
        Assert.Equal("site-a", sourceSite.Code);
    }

    [Fact]
    public async Task Create_RejectsEmptyOrUnknownChannelAndBlankTitle()
    {
        var manager = Get<SourceSitesManager>();

        // Empty id, then a channel that was never added; each must raise exactly
        // BusinessException.
        await Assert.ThrowsAsync<BusinessException>(() => manager.CreateAsync(Guid.Empty, "站点", "site-a", null, null, null));
        await Assert.ThrowsAsync<BusinessException>(() => manager.CreateAsync(Guid.NewGuid(), "站点", "site-a", null, null, null));
        // The channel is valid, so only the blank title can cause the ArgumentException.
        await Assert.ThrowsAsync<ArgumentException>(() => manager.CreateAsync(AddChannel().Id, " ", "site-a", null, null, null));
    }

    [Fact]
    public async Task Update_KeepsOwnCodeAndSetsFields()
    {
        var sourceSite = await CreateSourceSiteAsync("site-a");

        // Passing the site's own code must not count as taken.
        await Get<SourceSitesManager>().UpdateAsync(sourceSite, "新站点", "site-a", "https://example.org", "logo.png", "{}");

        Assert.Equal("新站点", sourceSite.Title);
        Assert.Equal("https://example.org", sourceSite.Domain);
        Assert.Equal("logo.png", sourceSite.Logo);
        Assert.Equal("{}", sourceSite.Config);
    }

    [Fact]
    public async Task TakenCode_ThrowsAcrossChannelsOnCreateAndBeforeUpdateChangesFields()
    {
        var manager = Get<SourceSitesManager>();
        await CreateSourceSiteAsync("site-a");
        var other = await CreateSourceSiteAsync("site-b");

        // Every helper call adds its own channel, so this clash spans channels.
        await Assert.ThrowsAsync<CodeAlreadyExistsErrorException>(() => manager.CreateAsync(AddChannel().Id, "站点", "site-a", null, null, null));
        await Assert.ThrowsAsync<CodeAlreadyExistsErrorException>(() => manager.UpdateAsync(other, "新站点", "site-a", null, null, null));
        // The old code and the helper's title remain, so the check runs before fields change.
        Assert.Equal("site-b", other.Code);
        Assert.Equal("站点", other.Title);
    }
}
