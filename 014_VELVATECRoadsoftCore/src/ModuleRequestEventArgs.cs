/*
 * A callback for a module request, with the requester, the module type and the module info.
 */
using System;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using LorlaRel.RENNORIX;

namespace VELVATEC.Roadsoft.Core
{
    public delegate void ModuleRequestEventHandler( Object requestor, RoadsoftModuleType module, ModuleInfo moduleInfo );
}
