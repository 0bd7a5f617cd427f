// Stand-in for Windows Installer's session, which does not run here (the real DTF assembly calls
// msi.dll): properties are kept in memory, unset ones read as "", the log goes to the console.
using System;
using System.Collections.Generic;

namespace Microsoft.Deployment.WindowsInstaller
{
    public enum ActionResult
    {
        Success,
        Failure
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class CustomActionAttribute : Attribute
    {
    }

    public class Session
    {
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>();

        public string this[string property]
        {
            get { return properties.TryGetValue(property, out string value) ? value : ""; }
            set
            {
                properties[property] = value;
                Log(property + " = " + value);
            }
        }

        public void Log(string msg)
        {
            Console.WriteLine(msg);
        }

        public void Log(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }
    }
}
