// Stand-in for the repository base of Volo.Abp.EntityFrameworkCore; that package is not served.
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Domain.Repositories.EntityFrameworkCore;

/// <summary>
/// Hands queries on to EF Core over the DbContext that the container gives.
/// </summary>
public abstract class EfCoreRepository<TDbContext, TEntity, TKey> : IRepository<TEntity, TKey>, ITransientDependency
    where TDbContext : DbContext
    where TEntity : class
{
    protected TDbContext DbContext { get; }

    protected EfCoreRepository(TDbContext dbContext)
    {
        DbContext = dbContext;
    }

    public Task<TEntity> FirstOrDefaultAsync(Expression<Func<TEntity, bool>> predicate)
    {
        return DbContext.Set<TEntity>().FirstOrDefaultAsync(predicate);
    }
}
