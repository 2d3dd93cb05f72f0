/*
 * Holds the user record type and a single dictionary of users that is created on the first
 * GetInstance call and shared by every caller after that.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace SCAN
{
    public class Users
    {
        public struct User
        {
            public string Uid { get; set; }
            public string Name { get; set; }
            public string Password { get; set; }
            public string Dept { get; set; }
            public string Role { get; set; }
        }
        static Dictionary<string, User> UserList;
        public static Dictionary<string, Users.User> GetInstance()
        {
            // Each call returns the same dictionary, so entries added by one caller are seen by
            // all others.
            if (UserList == null) UserList = new Dictionary<string, User>();

            return UserList;
        }
    }
}
