// Stand-in for the Site module, another module of the product that is not in this repository:
// only the module, channels and the exception that the Spider module calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Modularity;

namespace QuaviNia.XTime.Site
{
    public class SiteDomainSharedModule : AbpModule
    {
    }
}

namespace QuaviNia.XTime.Site.Site
{
    public class Channels : Entity<Guid>
    {
        public Guid SiteId { get; set; }

        public Channels(Guid id, Guid siteId)
            : base(id)
        {
            SiteId = siteId;
        }
    }

    public interface IChannelsRepository : IRepository<Channels, Guid>
    {
    }

    /// <summary>
    /// Keeps channels in memory; the host adds the channels that exist.
    /// </summary>
    public class ChannelsRepository : IChannelsRepository, ISingletonDependency
    {
        private readonly List<Channels> _channels = new List<Channels>();

        public void Add(Channels channel)
        {
            _channels.Add(channel);
        }

        public Task<Channels> FirstOrDefaultAsync(Expression<Func<Channels, bool>> predicate)
        {
            return Task.FromResult(_channels.AsQueryable().FirstOrDefault(predicate));
        }
    }
}

namespace QuaviNia.XTime.Site.Exceptions
{
    public class CodeAlreadyExistsErrorException : BusinessException
    {
        public CodeAlreadyExistsErrorException(string name)
            : base(nameof(CodeAlreadyExistsErrorException), $"{name} already exists.")
        {
        }
    }
}
