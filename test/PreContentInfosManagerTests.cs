/*
 * Tests PreContentInfosManager. It creates and updates a body, and its SetSourceSiteId and SetCode
 * work on PreContents items rather than on bodies. Source sites and items are saved through the
 * base helpers, so the manager's lookups find them in the database.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp;
using QuaviNia.XTime.Spider.Spider.Manager;
using Xunit;

namespace QuaviNia.XTime.Spider.Tests;

public class PreContentInfosManagerTests : SpiderTestBase
{
    [Fact]
    public async Task CreateKeepsContent_UpdateRejectsBlankContent()
    {
        var manager = Get<PreContentInfosManager>();
        // A random item id is enough here; the test expects CreateAsync not to check that the item
        // exists.
        var preContentId = Guid.NewGuid();

        var preContentInfo = await manager.CreateAsync(preContentId, "<p>正文</p>");

        Assert.Equal(preContentId, preContentInfo.PreContentId);
        Assert.Equal("<p>正文</p>", preContentInfo.Content);
        // A single space counts as blank. ThrowsAsync needs the exact type, so a subclass such as
        // ArgumentNullException would fail the test.
        await Assert.ThrowsAsync<ArgumentException>(() => manager.UpdateAsync(preContentInfo, " "));
        await manager.UpdateAsync(preContentInfo, "<p>新正文</p>");
        Assert.Equal("<p>新正文</p>", preContentInfo.Content);
    }

    [Fact]
    public async Task SetSourceSiteId_TakesIdsFromSourceSiteAndRejectsEmptyOrUnknown()
    {
        var manager = Get<PreContentInfosManager>();
        var preContent = await CreatePreContentAsync((await CreateSourceSiteAsync("site-a")).Id, "item-a");
        var target = await CreateSourceSiteAsync("site-b");

        // Moving an item to another source site also copies that site's channel and site ids.
        await manager.SetSourceSiteId(preContent, target.Id);

        Assert.Equal(target.Id, preContent.SourceSiteId);
        Assert.Equal(target.ChannelId, preContent.ChannelId);
        Assert.Equal(target.SiteId, preContent.SiteId);
        // Both an empty id and an id that was never saved must raise exactly BusinessException.
        await Assert.ThrowsAsync<BusinessException>(() => manager.SetSourceSiteId(preContent, Guid.Empty));
        await Assert.ThrowsAsync<BusinessException>(() => manager.SetSourceSiteId(preContent, Guid.NewGuid()));
    }

    [Fact]
    public async Task SetCode_IsUniquePerSourceSiteAndAllowsOwnCode()
    {
        var manager = Get<PreContentInfosManager>();
        var first = await CreateSourceSiteAsync("site-a");
        var second = await CreateSourceSiteAsync("site-b");
        await CreatePreContentAsync(first.Id, "item-a");
        var preContent = await CreatePreContentAsync(first.Id, "item-b");
        var elsewhere = await CreatePreContentAsync(second.Id, "item-c");

        // item-a is already taken under the same source site, and the failed call must leave the
        // code as it was.
        await Assert.ThrowsAsync<ArgumentException>(() => manager.SetCode(preContent, "item-a"));
        Assert.Equal("item-b", preContent.Code);
        // Setting an item's own code again is not a clash.
        await manager.SetCode(preContent, "item-b");
        // The same code is accepted under a different source site.
        await manager.SetCode(elsewhere, "item-a");
        Assert.Equal("item-a", elsewhere.Code);
    }
}
