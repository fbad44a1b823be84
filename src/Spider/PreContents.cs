/*
 * Tenant-scoped, soft-deletable entity for one pre-collected content item. It belongs to a site, a
 * channel and a source site, and carries a code unique within its source site, plus status fields.
 * SiteId and ChannelId have internal setters and are filled by the domain manager from the source
 * site. Field-level setters return the entity for chaining, and some of them validate.
 */
using System;
using System.ComponentModel.DataAnnotations;
using JetBrains.Annotations;
using Volo.Abp;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using QuaviNia.XTime.Site;
using QuaviNia.XTime.Spider.Enum;

namespace QuaviNia.XTime.Spider.Spider;

//预采集内容表
public class PreContents:Entity<Guid>,IMultiTenant,ISoftDelete
{
    public Guid? TenantId { get; set; }
    
    //站点ID
    public Guid SiteId { get; internal set; }
    
    //栏目ID
    public Guid ChannelId { get; internal set; }
    
    //来源站点ID
    public Guid SourceSiteId { get; set; }
    
    //标题
    [MaxLength(200, ErrorMessage = "{0}长度不能超过{1}。")]
    public string Title { get; set; }
    
    //编码    唯一匹配标识
    [MaxLength(50, ErrorMessage = "{0}长度不能超过{1}。")]
    public string Code { get; set; }
    
    [MaxLength(500, ErrorMessage = "{0}长度不能超过{1}。")]
    public string Url { get; set; }
    
    //归属编码关联标识,关联预采集的CODE
    public Guid? CorrespondingID { get; set; }
    
    //归属标题,附加信息
    [MaxLength(200, ErrorMessage = "{0}长度不能超过{1}。")]
    public string CorrespondingTitle { get; set; }
    
    //状态
    public PreContentStatus Status { get; set; }
    
    //处理状态
    public DealStatus DealStatus { get; set; }
    
    public bool IsDeleted { get; set; }
    
    /// <summary>
    /// This is set to local time whenever an instance is constructed.
    /// </summary>
    public DateTime CreateDate { get; set; } = DateTime.Now;

    protected PreContents()
    {
    }

    /// <summary>
    /// Every value is assigned as given without the setters' checks. The manager passes empty ids
    /// and an empty code, then fills them in.
    /// </summary>
    internal PreContents(
        Guid id
        ,Guid? tenantId
        ,Guid siteId
        ,Guid channelId
        ,Guid sourceSiteId
        ,string title
        ,string code
        ,string url
        ,Guid? correspondingID
        ,string correspondingTitle
        ,PreContentStatus status
        ,DealStatus dealStatus)
        :base(id)
    {
        TenantId=tenantId;
        SiteId=siteId;
        ChannelId=channelId;
        SourceSiteId=sourceSiteId;
        Title=title;
        Code=code;
        Url=url;
        CorrespondingID=correspondingID;
        CorrespondingTitle=correspondingTitle;
        Status=status;
        DealStatus=dealStatus;
    }

    /// <summary>
    /// Only null and whitespace are rejected here. The 200-character limit is declared by the
    /// attributes, not checked by this method.
    /// </summary>
    public PreContents SetTitle([NotNull][MaxLength(200)] string title)
    {
        Title = Check.NotNullOrWhiteSpace(title, nameof(title));
        
        return this;
    }
    
    /// <summary>
    /// Throws on a null or whitespace url; the length limit is only declared.
    /// </summary>
    public PreContents SetUrl([NotNull][MaxLength(500)] string url)
    {
        Url = Check.NotNullOrWhiteSpace(url, nameof(url));
        
        return this;
    }
    
    /// <summary>
    /// Accepts null or any string.
    /// </summary>
    public PreContents SetCorrespondingTitle([MaxLength(200)] string correspondingTitle)
    {
        CorrespondingTitle = correspondingTitle;
        
        return this;
    }
    
    public PreContents SetCorrespondingID(Guid? correspondingID)
    {
        CorrespondingID = correspondingID;

        return this;
    }
    
    /// <summary>
    /// Example: (PreContentStatus)99 fails Enum.IsDefined and throws, and a declared member is
    /// stored.
    /// </summary>
    public PreContents SetStatus([NotNull] PreContentStatus status)
    {
        if (!System.Enum.IsDefined(typeof(PreContentStatus), status))
        {
            throw new ArgumentException("{0}参数错误",nameof(status));
        }
        
        Status = status;
        
        return this;
    }
    
    /// <summary>
    /// Same check as SetStatus, applied to the DealStatus enum.
    /// </summary>
    public PreContents SetDealStatus([NotNull] DealStatus dealStatus)
    {
        if (!System.Enum.IsDefined(typeof(DealStatus), dealStatus))
        {
            throw new ArgumentException("{0}参数错误",nameof(dealStatus));
        }
        
        DealStatus = dealStatus;

        return this;
    }
}
