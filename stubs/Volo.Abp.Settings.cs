// Stand-in for the parts of Volo.Abp.Settings that the Spider module calls; that package is not served.
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Settings;

public interface ISettingDefinitionContext
{
}

public abstract class SettingDefinitionProvider : ITransientDependency
{
    public abstract void Define(ISettingDefinitionContext context);
}
