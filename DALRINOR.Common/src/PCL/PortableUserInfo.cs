using System;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Common.PCL
{
    /// <summary>
    /// The identity of a signed-in user as the portable settings stores take it: a copy of the
    /// name, password, user ID and session of the sign-in it was made from.
    /// </summary>
    public class PortableUserInfo : IUserInfo
    {
        public PortableUserInfo(string userName, string password, int id, Guid sessionID)
        {
            UserName = userName;
            Password = password;
            ID = id;
            SessionID = sessionID;
        }

        public string UserName { get; private set; }

        public string Password { get; private set; }

        public int ID { get; private set; }

        public Guid SessionID { get; private set; }
    }
}
