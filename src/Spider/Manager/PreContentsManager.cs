/*
 * Domain service that builds and updates pre-content entities in memory. Creation first resolves
 * the source site, which fills in the channel, site and source-site ids. It then assigns a trimmed
 * code that must be unused within that source site. Updates re-check the code against the entity's
 * current source site and then apply the remaining fields through the entity's setters. Saving the
 * entity is left to the caller.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Services;
using Volo.Abp.Logging;
using QuaviNia.XTime.Site;
using QuaviNia.XTime.Site.Site;
using QuaviNia.XTime.Spider.Enum;

namespace QuaviNia.XTime.Spider.Spider.Manager;

public class PreContentsManager:DomainService
{
    private ISourceSitesRepository _sourceSitesRepository;
    private IPreContentsRepository _preContentsRepository;
    
    public PreContentsManager( ISourceSitesRepository sourceSitesRepository, IPreContentsRepository preContentsRepository)
    {
        _sourceSitesRepository = sourceSitesRepository;
        _preContentsRepository = preContentsRepository;
    }
    
    public async Task<PreContents> CreateAsync(
        Guid sourceSiteId,
        string title,
        string code,
        string url,
        Guid? correspondingID,
        string correspondingTitle,
        PreContentStatus status,
        DealStatus dealStatus)
    {
        // The site, channel and source-site ids start as Guid.Empty and the code as string.Empty.
        // The two calls below fill them in, and the empty code sends SetCode into its new-record
        // branch.
        var data = new PreContents(GuidGenerator.Create(), CurrentTenant.Id,Guid.Empty,Guid.Empty,Guid.Empty,title,string.Empty,url,correspondingID,correspondingTitle,status,dealStatus
        );

        // This must run before SetCode, whose duplicate query filters on SourceSiteId. In the
        // other order, the check would search under Guid.Empty.
        await SetSourceSiteId(data, sourceSiteId).ConfigureAwait(false);
        
        await SetCode(data, code).ConfigureAwait(false);

        return data;
    }
    
    public async Task<PreContents> UpdateAsync(
        [Required(ErrorMessage = "{0}不能为空。")] PreContents preContents,
        string title,
        string code,
        string url,
        Guid? correspondingID,
        string correspondingTitle,
        PreContentStatus status,
        DealStatus dealStatus
    )
    {
        // The source site is not changed on update, so uniqueness is checked within the current
        // one. Because the code is assigned first, a setter below that throws leaves the new code
        // on the in-memory entity.
        await SetCode(preContents, code).ConfigureAwait(false);

        preContents.SetTitle(title);

        preContents.SetUrl(url);

        preContents.SetCorrespondingID(correspondingID);

        preContents.SetCorrespondingTitle(correspondingTitle);

        // SetStatus and SetDealStatus throw ArgumentException for values their enums don't define,
        // such as a cast integer outside the declared members.
        preContents.SetStatus(status);

        preContents.SetDealStatus(dealStatus);

        return preContents;
    }
    
    private async Task SetSourceSiteId(
     [Required(ErrorMessage = "{0}不能为空。")] PreContents preContents,
 [Required(ErrorMessage = "{0}不能为空。")] Guid sourceSiteId)
    {
        // An empty id is refused without querying.
        if(sourceSiteId==Guid.Empty)
        {
            throw new BusinessException("{0}不存在。", nameof(sourceSiteId));
        }

        var sourceSite=
            await _sourceSitesRepository.FirstOrDefaultAsync(x=>x.Id==sourceSiteId).ConfigureAwait(false);

        if (sourceSite == null)
        {
            throw new BusinessException("{0}不存在。", nameof(sourceSite));
        }

        // The channel and site are taken from the loaded source site rather than from the caller.
        preContents.ChannelId = sourceSite.ChannelId;
        preContents.SiteId = sourceSite.SiteId;
        preContents.SourceSiteId = sourceSite.Id;
    }

    private async Task SetCode(
        [Required(ErrorMessage = "{0}不能为空。")] PreContents preContents,
        [Required(ErrorMessage = "{0}不能为空。")][MaxLength(50, ErrorMessage = "{0}长度不能超过{1}。")][MinLength(3, ErrorMessage = "{0}长度不能小于{1}。")] string code)
    {
        // The trimmed code is matched only inside this pre-content's source site.
        var model = await _preContentsRepository.FirstOrDefaultAsync(x => x.Code == code.Trim()&&x.SourceSiteId==preContents.SourceSiteId).ConfigureAwait(false);

        
        // A new entity with an empty Code conflicts with any match. An existing entity conflicts
        // only with a match that has a different Id, so re-saving its own code passes.
        if (string.IsNullOrEmpty(preContents.Code) )
        {
            if (model != null)
            {
                throw new ArgumentException($"{nameof(code)}已经存在。");
            }
        }
        else
        {
            if (model != null && model.Id != preContents.Id)
            {
                throw new ArgumentException($"{nameof(code)}已经存在。");
            }
        }
        
        
        // The code is stored trimmed, so " ab1 " becomes "ab1", the same form used in the lookup.
        preContents.Code = code.Trim();
    }
}
