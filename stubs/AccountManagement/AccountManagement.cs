// Stand-in for System.DirectoryServices.AccountManagement (domain sign-in), which Mono does not
// carry. Only what RaltaZo.User and ObteVia.User call. The directory's users live in a plain
// text file: one line per user, "domain<TAB>samAccountName<TAB>password<TAB>name<TAB>enabled<TAB>lockedOut".
// The file is named by the environment variable DIRECTORY_USERS_FILE, else directory-users.txt
// in the application's base directory.
using System;
using System.IO;
using System.Linq;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType { Machine, Domain, ApplicationDirectory }

    public enum IdentityType { SamAccountName, Name, UserPrincipalName, DistinguishedName, Sid, Guid }

    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType, string name)
        {
            ContextType = contextType;
            Name = name;
        }

        public ContextType ContextType { get; private set; }
        public string Name { get; private set; }

        internal static string UsersFile
        {
            get
            {
                return Environment.GetEnvironmentVariable("DIRECTORY_USERS_FILE")
                    ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "directory-users.txt");
            }
        }

        internal string[] Find(string userName)
        {
            if (!File.Exists(UsersFile)) return null;
            return File.ReadAllLines(UsersFile)
                .Select(l => l.Split('\t'))
                .FirstOrDefault(f => f.Length >= 6
                    && string.Equals(f[0], Name, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(f[1], userName, StringComparison.OrdinalIgnoreCase));
        }

        public bool ValidateCredentials(string userName, string password)
        {
            var entry = Find(userName);
            return entry != null && entry[2] == password && bool.Parse(entry[4]) && !bool.Parse(entry[5]);
        }

        /// <summary>
        /// Empty here, unlike the library's PrincipalContext, which releases its directory
        /// connection on Dispose.
        /// </summary>
        public void Dispose() { }
    }

    public class UserPrincipal
    {
        private bool lockedOut;

        public string Name { get; set; }
        public string SamAccountName { get; set; }
        public bool? Enabled { get; set; }

        public bool IsAccountLockedOut() { return lockedOut; }

        /// <summary>
        /// identityType is ignored in this stub: every lookup matches the second column against
        /// identityValue within the context's Name. The library instead searches the attribute that
        /// the identity type names.
        /// </summary>
        public static UserPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            var entry = context.Find(identityValue);
            if (entry == null) return null;
            return new UserPrincipal
            {
                SamAccountName = entry[1],
                Name = entry[3],
                Enabled = bool.Parse(entry[4]),
                lockedOut = bool.Parse(entry[5])
            };
        }
    }
}
