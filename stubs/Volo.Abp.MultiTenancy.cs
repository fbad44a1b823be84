// Stand-in for the parts of Volo.Abp.MultiTenancy that the Spider module calls; that package is not served.
using System;
using System.Threading;

namespace Volo.Abp.MultiTenancy;

public interface IMultiTenant
{
    Guid? TenantId { get; }
}

public interface ICurrentTenant
{
    Guid? Id { get; }
}

/// <summary>
/// The tenant that the host set for the current async flow; null when none is set.
/// </summary>
public class CurrentTenant : ICurrentTenant
{
    private static readonly AsyncLocal<Guid?> CurrentId = new AsyncLocal<Guid?>();

    public Guid? Id => CurrentId.Value;

    public IDisposable Change(Guid? id)
    {
        var parentId = CurrentId.Value;
        CurrentId.Value = id;
        return new DisposeAction(() => CurrentId.Value = parentId);
    }
}
