/*
 * Holds the constant "Spider", which is used as the name of the settings group.
 */
namespace QuaviNia.XTime.Spider.Settings;

public static class SpiderSettings
{
    public const string GroupName = "Spider";
}
