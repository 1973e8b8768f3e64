using System;
using System.Collections.Generic;
using System.Linq;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {
    }
}
