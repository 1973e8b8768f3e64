using System;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// The signed-in user as the modules read it through a cast of <see cref="CoreUtils.GlobalUserInfo"/>
    /// (its session and user name).
    /// </summary>
    public interface UserInfo
    {
        Guid SessionID { get; }
        string UserName { get; }
    }

    public partial class RSUserInfo : UserInfo
    {
    }
}
