/*
 * Stores a signed-in user's credentials and site details as a row in the local database. It also
 * carries three flags that are neither stored in the database nor serialized to XML.
 */
using System;
using System.Xml.Serialization;

namespace WeighbridgeModule.Model
{
    /// <summary>
    /// A user who signs in; the users who signed in once are kept for offline authentication.
    /// </summary>
    public class User
    {
        [SQLite.PrimaryKey]
        public string UserName { get; set; }
        public string Password { get; set; }
        public string ServerUrl { get; set; }
        public string Company { get; set; }
        public string BranchTitles { get; set; }
        public string SiteNumber { get; set; }
        public string ScaleSiteName { get; set; }
        public DateTime? LastLoggedIn { get; set; }

        /// <summary>
        /// This flag and the next two exist only in memory. A user loaded from SQLite or XML starts
        /// with all three false.
        /// </summary>
        [SQLite.Ignore, XmlIgnore]
        public bool ServerIsDifferentFromLast { get; set; }

        [SQLite.Ignore, XmlIgnore]
        public bool OfflineAuthenticateFirst { get; set; }

        [SQLite.Ignore, XmlIgnore]
        public bool OfflineAuthenticatedOnly { get; set; }

        public bool IsSameUser(User other)
        {
            // Server, company and user name are compared without regard to case, but the password
            // must match exactly. A null other is never the same user.
            return other != null &&
                string.Equals(ServerUrl, other.ServerUrl, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(Company, other.Company, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(UserName, other.UserName, StringComparison.OrdinalIgnoreCase) &&
                Password == other.Password;
        }
    }
}
