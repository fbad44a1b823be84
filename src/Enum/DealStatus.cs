/*
 * Item processing flag; the tests expect an undefined value, such as 99, to be rejected.
 */
namespace QuaviNia.XTime.Spider.Enum;

//处理状态
public enum DealStatus
{
    Undealt = 0,
    Dealt = 1
}
