/*
 * Gives ISourceSitesRepository its EF Core form: lookups run on the SourceSites set of the scoped
 * SpiderDbContext.
 */
using System;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using QuaviNia.XTime.Spider.Spider;

namespace QuaviNia.XTime.Spider.EntityFrameworkCore;

public class EfCoreSourceSitesRepository : EfCoreRepository<SpiderDbContext, SourceSites, Guid>, ISourceSitesRepository
{
    public EfCoreSourceSitesRepository(SpiderDbContext dbContext)
        : base(dbContext)
    {
    }
}
