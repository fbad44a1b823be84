/*
 * Holds the connection string name plus a table prefix and schema that can be reassigned at
 * runtime.
 */
namespace QuaviNia.XTime.Spider;

public static class SpiderDbProperties
{
    public const string ConnectionStringName = "Spider";

    public static string DbTablePrefix { get; set; } = "Spider";

    public static string DbSchema { get; set; } = null;
}
