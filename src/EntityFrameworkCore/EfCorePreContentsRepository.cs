/*
 * Gives IPreContentsRepository its EF Core form: lookups run on the PreContents set of the scoped
 * SpiderDbContext.
 */
using System;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using QuaviNia.XTime.Spider.Spider;

namespace QuaviNia.XTime.Spider.EntityFrameworkCore;

public class EfCorePreContentsRepository : EfCoreRepository<SpiderDbContext, PreContents, Guid>, IPreContentsRepository
{
    public EfCorePreContentsRepository(SpiderDbContext dbContext)
        : base(dbContext)
    {
    }
}
