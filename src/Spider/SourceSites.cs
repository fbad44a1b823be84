/*
 * Tenant-scoped, soft-deletable entity for a source site. It belongs to a channel and the
 * channel's site, and has a code checked for uniqueness by the domain manager. SiteId, ChannelId
 * and Code have internal setters. Title, domain, logo and config can only change through the
 * chaining setters, which the constructor also uses.
 */
using System;
using System.ComponentModel.DataAnnotations;
using JetBrains.Annotations;
using Volo.Abp;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using QuaviNia.XTime.Site;

namespace QuaviNia.XTime.Spider.Spider;

//来源站点表
public class SourceSites:Entity<Guid>,IMultiTenant,ISoftDelete
{
    public Guid? TenantId { get; set; }
    
    //站点ID
    public Guid SiteId { get; internal set; }
    
    //栏目ID
    public Guid ChannelId { get; internal set; }
    
    //标题
    [MaxLength(200, ErrorMessage = "{0}长度不能超过{1}。")]
    public string Title { get; private set; }
        
    //站点编码    不可修改，用于开发
    [MaxLength(50, ErrorMessage = "{0}长度不能超过{1}。")]
    public string Code { get; internal set; }
    
    //域名	需要http有效访问地址 展示
    [MaxLength(500, ErrorMessage = "{0}长度不能超过{1}。")]
    public string Domain { get; private set; }
    
    //LOGO URL
    [MaxLength(500, ErrorMessage = "{0}长度不能超过{1}。")]
    public string? Logo { get;  private set; }
    
    //配置
    public string? Config { get; private set; }
    
    public bool IsDeleted { get; set; }

    protected SourceSites()
    {
    }

    internal SourceSites(
        Guid id
        ,Guid? tenantId
        ,Guid siteId
        ,Guid channelId
        ,string title
        ,string code
        ,string domain
        ,string logo
        ,string config)
        :base(id)
    {
        TenantId=tenantId;
        SiteId=siteId;
        ChannelId=channelId;
        // Title goes through SetTitle, so a null or whitespace title fails construction. Code is
        // assigned directly and left to the manager's check.
        SetTitle(title);
        Code=code;
        SetDomain(domain);
        SetLogo(logo);
        SetConfig(config);
    }
    
    public SourceSites SetTitle([NotNull][MaxLength(200)] string title)
    {
        Title = Check.NotNullOrWhiteSpace(title, nameof(title));
        
        return this;
    }
    
    /// <summary>
    /// Domain, logo and config accept null or any string. The length attributes are declared but
    /// not checked here.
    /// </summary>
    public SourceSites SetDomain([MaxLength(200)] string? domain)
    {
        Domain = domain;
        
        return this;
    }
    
    public SourceSites SetLogo([MaxLength(200)] string? logo)
    {
        Logo = logo;
        
        return this;
    }
    
    public SourceSites SetConfig([MaxLength(200)] string? config)
    {
        Config = config;
        
        return this;
    }
}
