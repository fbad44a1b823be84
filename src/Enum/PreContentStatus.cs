/*
 * Item status; the tests expect an undefined value, such as 99, to be rejected.
 */
namespace QuaviNia.XTime.Spider.Enum;

//状态
public enum PreContentStatus
{
    Normal = 0,
    Disabled = 1
}
