/*
 * Domain service for pre-content detail records and for tying a pre-content to its source site and
 * code. CreateAsync and UpdateAsync only build or change the entity in memory. Persisting it is
 * left to the caller. SetSourceSiteId loads the source site and copies its channel, site and id
 * onto the pre-content. SetCode checks the pre-content repository before storing a code.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Services;
using QuaviNia.XTime.Site.Site;

namespace QuaviNia.XTime.Spider.Spider.Manager;

public class PreContentInfosManager:DomainService
{
    private IChannelsRepository _channelsRepository;
    private ISourceSitesRepository _sourceSitesRepository;
    private IPreContentsRepository _preContentsRepository;

    public PreContentInfosManager(IChannelsRepository channelsRepository, ISourceSitesRepository sourceSitesRepository, IPreContentsRepository preContentsRepository)
    {
        _channelsRepository = channelsRepository;
        _sourceSitesRepository = sourceSitesRepository;
        _preContentsRepository = preContentsRepository;
    }
    
    public async Task<PreContentInfos> CreateAsync(
        Guid preContentId,
        string content
        )
    {
        // The id comes from the ABP GUID generator and the tenant from the current tenant. Nothing
        // is inserted here.
        var data = new PreContentInfos(GuidGenerator.Create(), CurrentTenant.Id,preContentId,content);
        
        return data;
    }
    
    public async Task<PreContentInfos> UpdateAsync(
        [Required(ErrorMessage = "{0}不能为空。")] PreContentInfos preContentInfos,
        string content
    )
    {
        // SetContent throws on null, empty or whitespace content before anything is assigned.
        preContentInfos.SetContent(content); 
        
        return preContentInfos;
    }

    public async Task SetSourceSiteId(
        [Required(ErrorMessage = "{0}不能为空。")] PreContents preContents,
        [Required(ErrorMessage = "{0}不能为空。")] Guid sourceSiteId)
    {
        // An empty id is refused before any query runs.
        if (sourceSiteId == Guid.Empty)
        {
            throw new BusinessException("{0}不存在。", nameof(sourceSiteId));
        }

        var sourceSite =
            await _sourceSitesRepository.FirstOrDefaultAsync(x => x.Id == sourceSiteId).ConfigureAwait(false);

        if (sourceSite == null)
        {
            throw new BusinessException("{0}不存在。", nameof(sourceSite));
        }

        // All three ids come from one loaded source site, so the pre-content's channel and site
        // always match that source site.
        preContents.ChannelId = sourceSite.ChannelId;
        preContents.SiteId = sourceSite.SiteId;
        preContents.SourceSiteId = sourceSite.Id;
    }

    /// <summary>
    /// The lookup filters on preContents.SourceSiteId, so codes are unique only within one source
    /// site, and the check depends on SourceSiteId already being set.
    /// </summary>
    public async Task SetCode(
        [Required(ErrorMessage = "{0}不能为空。")] PreContents preContents,
        [Required(ErrorMessage = "{0}不能为空。")][MaxLength(50, ErrorMessage = "{0}长度不能超过{1}。")][MinLength(3, ErrorMessage = "{0}长度不能小于{1}。")] string code)
    {
        // The code is trimmed both for the lookup and when stored.
        var existing = await _preContentsRepository.FirstOrDefaultAsync(x => x.Code == code.Trim() && x.SourceSiteId == preContents.SourceSiteId).ConfigureAwait(false);

        // Example: a record with no code yet conflicts with any match. A record that already owns
        // "abc" can be saved again with "abc", because the match has its own Id, but a different
        // record there holding "abc" throws.
        bool isTaken = string.IsNullOrEmpty(preContents.Code)
            ? existing != null
            : existing != null && existing.Id != preContents.Id;

        if (isTaken)
        {
            throw new ArgumentException($"{nameof(code)}已经存在。");
        }

        preContents.Code = code.Trim();
    }
}
