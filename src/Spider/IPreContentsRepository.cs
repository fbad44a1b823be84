/*
 * Storage contract for items, implemented over EF Core by EfCorePreContentsRepository.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace QuaviNia.XTime.Spider.Spider;

public interface IPreContentsRepository : IRepository<PreContents, Guid>
{
}
