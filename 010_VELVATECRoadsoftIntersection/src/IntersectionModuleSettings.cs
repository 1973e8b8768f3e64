/*
 * Serializable intersection module settings that add no members to ModuleSettingsBase.
 */
using System;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Intersection
{
    [Serializable]
    public class IntersectionModuleSettings : ModuleSettingsBase
    {
    }
}
