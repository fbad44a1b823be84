/*
 * Tenant-scoped, soft-deletable entity that holds the content text for one pre-content. Its
 * constructor and SetContent are internal, so changes outside this assembly go through the domain
 * manager.
 */
using System;
using JetBrains.Annotations;
using Volo.Abp;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;
using QuaviNia.XTime.Site;

namespace QuaviNia.XTime.Spider.Spider;

//预采集内容详情表
public class PreContentInfos:Entity<Guid>,IMultiTenant,ISoftDelete
{
    public Guid? TenantId { get; set; }
    
    //预采集内容ID
    public Guid PreContentId { get; set; }
    
    //内容
    public string Content { get; set; }
    
    public bool IsDeleted { get; set; }

    /// <summary>
    /// Parameterless constructor kept for object materialization.
    /// </summary>
    protected PreContentInfos()
    {
    }

    /// <summary>
    /// Content is assigned unchecked here, whereas SetContent rejects null or whitespace.
    /// </summary>
    internal PreContentInfos(
        Guid id
        ,Guid? tenantId
        ,Guid preContentId
        ,string content)
        :base(id)
    {
        TenantId=tenantId;
        PreContentId=preContentId;
        Content=content;
    }
    
    internal PreContentInfos SetContent([NotNull] string content)
    {
        Content = Check.NotNullOrWhiteSpace(content, nameof(content));
        
        return this;
    }
}
