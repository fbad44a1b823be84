/*
 * Declares the Spider domain module and its dependencies on ABP's DDD domain module, the Spider
 * shared module and the Site shared module.
 */
using Volo.Abp.Domain;
using Volo.Abp.Modularity;
using QuaviNia.XTime.Site;

namespace QuaviNia.XTime.Spider;

[DependsOn(
    typeof(AbpDddDomainModule),
    typeof(SpiderDomainSharedModule),
    typeof(SiteDomainSharedModule)
)]
public class SpiderDomainModule : AbpModule
{
}
