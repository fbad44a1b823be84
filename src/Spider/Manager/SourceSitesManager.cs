/*
 * Domain service that builds and updates source-site entities in memory. Creation resolves the
 * channel, which sets both the channel id and the channel's site id. It then assigns a trimmed
 * code that must not be used by any other source site. Updates re-check the code and then apply
 * title, config, logo and domain through the entity's setters. The caller is responsible for
 * persisting the result.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Services;
using QuaviNia.XTime.Site;
using QuaviNia.XTime.Site.Exceptions;
using QuaviNia.XTime.Site.Site;

namespace QuaviNia.XTime.Spider.Spider.Manager;

public class SourceSitesManager:DomainService
{
    private IChannelsRepository _channelsRepository;
    private ISourceSitesRepository _sourceSitesRepository;

    public SourceSitesManager(IChannelsRepository channelsRepository, ISourceSitesRepository sourceSitesRepository)
    {
        _channelsRepository = channelsRepository;
        _sourceSitesRepository = sourceSitesRepository;
    }
    
    public async Task<SourceSites> CreateAsync(
        Guid channelId,
        string title,
        string code,
        string domain,
        string logo,
        string config)
    {
        // The channel, site and code start empty and are filled by SetChannelId and SetCode below,
        // with the empty code taking the new-record branch.
        var data = new SourceSites(GuidGenerator.Create(), CurrentTenant.Id,Guid.Empty,Guid.Empty,title,string.Empty,domain,logo,config);
        
        // A missing or empty channel throws here, before the code lookup runs.
        await SetChannelId(data, channelId).ConfigureAwait(false);
        
        await SetCode(data, code).ConfigureAwait(false);

        return data;
    }
    
    public async Task<SourceSites> UpdateAsync(
        [Required(ErrorMessage = "{0}不能为空。")] SourceSites sourceSites,
        string title,
        string code,
        string domain,
        string logo,
        string config
    )
    {
        // The channel is not changed on update. The code is assigned before the setters below, so
        // a title that fails validation leaves the new code on the entity.
        await SetCode(sourceSites, code).ConfigureAwait(false);

        sourceSites.SetTitle(title);

        sourceSites.SetConfig(config);

        sourceSites.SetLogo(logo);

        sourceSites.SetDomain(domain);

        return sourceSites;
    }
    
    private async Task SetChannelId(
        [Required(ErrorMessage = "{0}不能为空。")] SourceSites sourceSites,
        [Required(ErrorMessage = "{0}不能为空。")] Guid channelId)
    {
        // An empty channel id is refused before the repository is queried.
        if(channelId==Guid.Empty)
        {
            throw new BusinessException("{0}不存在。", nameof(channelId));
        }

        var channel=
            await _channelsRepository.FirstOrDefaultAsync(x=>x.Id==channelId).ConfigureAwait(false);

        if (channel == null)
        {
            throw new BusinessException("{0}不存在。", nameof(channelId));
        }

        // The source site takes its SiteId from the channel, so the two always refer to the same
        // site.
        sourceSites.ChannelId = channel.Id;
        sourceSites.SiteId = channel.SiteId;
    }
    
    private async Task SetCode(
        [Required(ErrorMessage = "{0}不能为空。")] SourceSites sourceSites,
        [Required(ErrorMessage = "{0}不能为空。")][MaxLength(50, ErrorMessage = "{0}长度不能超过{1}。")][MinLength(3, ErrorMessage = "{0}长度不能小于{1}。")] string code)
    {
        // The predicate compares only the trimmed code, not the channel or site, unlike
        // pre-content codes, which are scoped to a source site.
        var model = await _sourceSitesRepository.FirstOrDefaultAsync(x => x.Code == code.Trim()).ConfigureAwait(false);

        // Example: a new source site conflicts with any existing "news". An existing one keeping
        // its own "news" passes, because the match has the same Id.
        if (string.IsNullOrEmpty(sourceSites.Code) )
        {
            if (model != null)
            {
                throw new CodeAlreadyExistsErrorException(nameof(code));
            }
        }
        else
        {
            if (model != null && model.Id != sourceSites.Id)
            {
                throw new CodeAlreadyExistsErrorException(nameof(code));
            }
        }
        
        // Stored trimmed, matching the lookup form.
        sourceSites.Code = code.Trim();
    }
}
