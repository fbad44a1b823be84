// Stand-in for the part of Volo.Abp.Guids that the Spider module calls; that package is not served.
using System;

namespace Volo.Abp.Guids;

public interface IGuidGenerator
{
    Guid Create();
}

public class SimpleGuidGenerator : IGuidGenerator
{
    public Guid Create()
    {
        return Guid.NewGuid();
    }
}
