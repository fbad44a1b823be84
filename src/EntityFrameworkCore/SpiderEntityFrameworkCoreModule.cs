using Microsoft.Extensions.Configuration;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Modularity;

namespace QuaviNia.XTime.Spider.EntityFrameworkCore;

/// <summary>
/// Stores the Spider entities on SQLite, with the connection string named
/// SpiderDbProperties.ConnectionStringName; the tables are created when the application starts.
/// </summary>
[DependsOn(typeof(SpiderDomainModule))]
public class SpiderEntityFrameworkCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var connectionString = context.Services.GetConfiguration().GetConnectionString(SpiderDbProperties.ConnectionStringName);

        context.Services.AddDbContext<SpiderDbContext>(options => options.UseSqlite(connectionString));
    }

    public override void OnApplicationInitialization(ApplicationInitializationContext context)
    {
        using var scope = context.ServiceProvider.CreateScope();

        scope.ServiceProvider.GetRequiredService<SpiderDbContext>().Database.EnsureCreated();
    }
}
