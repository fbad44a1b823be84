// Stand-in for the parts of Volo.Abp.Ddd.Domain that the Spider module calls; that package is not served.
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Guids;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.Domain
{
    public class AbpDddDomainModule : AbpModule
    {
    }
}

namespace Volo.Abp.Domain.Entities
{
    public abstract class Entity<TKey>
    {
        public virtual TKey Id { get; protected set; }

        protected Entity()
        {
        }

        protected Entity(TKey id)
        {
            Id = id;
        }
    }
}

namespace Volo.Abp.Domain.Repositories
{
    public interface IRepository<TEntity, TKey> where TEntity : class
    {
        Task<TEntity> FirstOrDefaultAsync(Expression<Func<TEntity, bool>> predicate);
    }
}

namespace Volo.Abp.Domain.Services
{
    /// <summary>
    /// Registered by ABP Core's conventions. The container does no property injection, so the
    /// generator and the current tenant are set here.
    /// </summary>
    public abstract class DomainService : ITransientDependency
    {
        public IGuidGenerator GuidGenerator { get; set; } = new SimpleGuidGenerator();

        public ICurrentTenant CurrentTenant { get; set; } = new CurrentTenant();
    }
}
