// Stand-in for the account stores (Mono lacks them, NuGet's work on Windows only): a store is a file
// of "user password" lines named after its domain, or this computer, in the folder PRINCIPAL_STORES
// names. A missing store throws, as an unreachable domain does.
using System.Collections.Generic;
using System.IO;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine,
        Domain
    }

    public enum IdentityType
    {
        SamAccountName
    }

    public class PrincipalContext : IDisposable
    {
        internal readonly Dictionary<string, string> Passwords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public PrincipalContext(ContextType contextType) : this(contextType, Environment.MachineName)
        {
        }

        public PrincipalContext(ContextType contextType, string name)
        {
            foreach (string line in File.ReadAllLines(Path.Combine(Environment.GetEnvironmentVariable("PRINCIPAL_STORES"), name)))
            {
                string[] account = line.Split(new[] { ' ' }, 2);
                if (account.Length == 2) Passwords[account[0]] = account[1];
            }
        }

        public bool ValidateCredentials(string userName, string password)
        {
            return Passwords.TryGetValue(userName, out string known) && known == password;
        }

        public void Dispose()
        {
        }
    }

    public class UserPrincipal
    {
        public static UserPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            return context.Passwords.ContainsKey(identityValue) ? new UserPrincipal() : null;
        }
    }
}
