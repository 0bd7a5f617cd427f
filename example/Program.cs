// Does Windows Installer's part: sets each NAME=value argument as a session property, starts the
// custom action named by the first argument with that session, and prints what it returns.
using System;
using System.Linq;
using Microsoft.Deployment.WindowsInstaller;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var session = new Session();
            foreach (string property in args.Skip(1))
            {
                string[] pair = property.Split(new[] { '=' }, 2);
                session[pair[0]] = pair[1];
            }
            var action = new[] { typeof(CryptoLicenseCustomAction.CustomActions), typeof(Telmevio.WindowsInstaller.CustomActions.CustomActions) }
                .SelectMany(type => type.GetMethods())
                .Single(method => method.Name == args[0] && method.IsDefined(typeof(CustomActionAttribute), false));
            Console.WriteLine(action.Invoke(null, new object[] { session }));
        }
    }
}
