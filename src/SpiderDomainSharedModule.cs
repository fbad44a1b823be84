/*
 * Empty ABP module that registers no services and sets no configuration of its own.
 */
using Volo.Abp.Modularity;

namespace QuaviNia.XTime.Spider;

public class SpiderDomainSharedModule : AbpModule
{
}
