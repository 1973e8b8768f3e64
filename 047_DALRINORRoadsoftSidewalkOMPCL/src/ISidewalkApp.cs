/*
 * Contract for a disposable app object that exposes a SidewalkDBContext and the sidewalk settings.
 */
namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
    using DALRINOR.Common.DB.PCL;
    using DALRINOR.Roadsoft.Shared.PCL;
    using System;
    using System.Data.Common;
    using VELVATEC.Roadsoft.Shared.PCL;

    public interface ISidewalkApp : IDisposable
    {
        SidewalkDBContext OM { get; }

        ISidewalkAppSettings Settings { get;}
    }
}
