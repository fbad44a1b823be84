using System;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.MultiTenancy;
using QuaviNia.XTime.Spider.Enum;
using QuaviNia.XTime.Spider.Spider;
using QuaviNia.XTime.Spider.Spider.Manager;
using Xunit;

namespace QuaviNia.XTime.Spider.Tests;

public class PreContentsManagerTests : SpiderTestBase
{
    [Fact]
    public async Task Create_TakesIdsFromSourceSiteAndTenantFromCurrentTenant()
    {
        var sourceSite = await CreateSourceSiteAsync("site-a");
        var tenantId = Guid.NewGuid();

        PreContents preContent;
        // Change sets a static AsyncLocal for this flow, so the manager's own CurrentTenant
        // instance sees tenantId. Disposing restores the previous value, null.
        using (new CurrentTenant().Change(tenantId))
        {
            // The item must be created inside the block for the tenant to apply.
            preContent = await CreatePreContentAsync(sourceSite.Id, "item-a");
        }

        Assert.Equal(sourceSite.Id, preContent.SourceSiteId);
        Assert.Equal(sourceSite.ChannelId, preContent.ChannelId);
        Assert.Equal(sourceSite.SiteId, preContent.SiteId);
        Assert.Equal(tenantId, preContent.TenantId);
        Assert.Equal("item-a", preContent.Code);
    }

    [Fact]
    public async Task Create_RejectsEmptyOrUnknownSourceSite()
    {
        // Guid.Empty and an id never saved must both raise exactly BusinessException.
        await Assert.ThrowsAsync<BusinessException>(() => CreatePreContentAsync(Guid.Empty, "item-a"));
        await Assert.ThrowsAsync<BusinessException>(() => CreatePreContentAsync(Guid.NewGuid(), "item-a"));
    }

    [Fact]
    public async Task Create_CodeIsUniquePerSourceSite()
    {
        var first = await CreateSourceSiteAsync("site-a");
        var second = await CreateSourceSiteAsync("site-b");
        await CreatePreContentAsync(first.Id, "item-a");

        // Duplicate code under the same source site; the next line shows that the same code under
        // another site is accepted.
        await Assert.ThrowsAsync<ArgumentException>(() => CreatePreContentAsync(first.Id, "item-a"));
        Assert.Equal(second.Id, (await CreatePreContentAsync(second.Id, "item-a")).SourceSiteId);
    }

    [Fact]
    public async Task Update_SetsFields()
    {
        var preContent = await CreatePreContentAsync((await CreateSourceSiteAsync("site-a")).Id, "item-a");
        var correspondingId = Guid.NewGuid();

        // The argument order follows the asserts: title, code, url, corresponding id,
        // corresponding title, status and deal status. The code stays item-a, so no clash arises.
        await Get<PreContentsManager>().UpdateAsync(
            preContent, "新标题", "item-a", "https://example.com/2", correspondingId, "归属", PreContentStatus.Disabled, DealStatus.Dealt);

        Assert.Equal("新标题", preContent.Title);
        Assert.Equal("https://example.com/2", preContent.Url);
        Assert.Equal(correspondingId, preContent.CorrespondingID);
        Assert.Equal("归属", preContent.CorrespondingTitle);
        Assert.Equal(PreContentStatus.Disabled, preContent.Status);
        Assert.Equal(DealStatus.Dealt, preContent.DealStatus);
    }

    [Fact]
    public async Task Update_CodeClashThrowsBeforeFieldsChange()
    {
        var sourceSite = await CreateSourceSiteAsync("site-a");
        await CreatePreContentAsync(sourceSite.Id, "item-a");
        var other = await CreatePreContentAsync(sourceSite.Id, "item-b");

        // item-a belongs to the other item under the same source site.
        await Assert.ThrowsAsync<ArgumentException>(() => Get<PreContentsManager>().UpdateAsync(
            other, "新标题", "item-a", "https://example.com/2", null, null, PreContentStatus.Normal, DealStatus.Undealt));

        // The old code and the helper's title remain, so the clash must be detected before any
        // field is assigned.
        Assert.Equal("item-b", other.Code);
        Assert.Equal("标题", other.Title);
    }

    [Fact]
    public async Task Update_RejectsBlankTitleOrUrlAndUnknownStatus()
    {
        var manager = Get<PreContentsManager>();
        var preContent = await CreatePreContentAsync((await CreateSourceSiteAsync("site-a")).Id, "item-a");

        // Each call breaks exactly one rule while its other arguments are valid. Here the title is
        // whitespace; next come a whitespace url, then status 99 and deal status 99.
        await Assert.ThrowsAsync<ArgumentException>(() => manager.UpdateAsync(
            preContent, " ", "item-a", "https://example.com/1", null, null, PreContentStatus.Normal, DealStatus.Undealt));
        await Assert.ThrowsAsync<ArgumentException>(() => manager.UpdateAsync(
            preContent, "标题", "item-a", " ", null, null, PreContentStatus.Normal, DealStatus.Undealt));
        await Assert.ThrowsAsync<ArgumentException>(() => manager.UpdateAsync(
            preContent, "标题", "item-a", "https://example.com/1", null, null, (PreContentStatus)99, DealStatus.Undealt));
        await Assert.ThrowsAsync<ArgumentException>(() => manager.UpdateAsync(
            preContent, "标题", "item-a", "https://example.com/1", null, null, PreContentStatus.Normal, (DealStatus)99));
    }
}
