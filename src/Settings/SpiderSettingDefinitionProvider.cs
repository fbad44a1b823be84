/*
 * Registers no setting definitions, because Define leaves the ABP context unchanged.
 */
using Volo.Abp.Settings;

namespace QuaviNia.XTime.Spider.Settings;

public class SpiderSettingDefinitionProvider : SettingDefinitionProvider
{
    public override void Define(ISettingDefinitionContext context)
    {
    }
}
