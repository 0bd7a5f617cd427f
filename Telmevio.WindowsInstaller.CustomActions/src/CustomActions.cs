/*
 * Checks a user name and password read from installer session properties against a domain or the
 * local machine and writes the result to AI_USER_EXISTS and AI_USER_VALID_PASSWORD. Empty input,
 * an unknown user or a wrong password still return Success with the flags set, so the installer
 * can branch on them; an exception returns Failure instead.
 */
using System;
using System.DirectoryServices.AccountManagement;
using Microsoft.Deployment.WindowsInstaller;

namespace Telmevio.WindowsInstaller.CustomActions
{
    public class CustomActions
    {
        [CustomAction]
        public static ActionResult VerifyUserCredentials(Session session)
        {
            session.Log("Begin VerifyUserCredentials SEB");
            try
            {
                // Get values from MSI properties
                string domainName = session["DOMAIN_NAME"];
                string userName = session["USER_NAME"];
                string userPassword = session["USER_PASSWORD"];

                // Blank credentials are rejected before any directory is contacted, with both
                // flags set to No.
                if (string.IsNullOrWhiteSpace(userName) || string.IsNullOrWhiteSpace(userPassword))
                {
                    session.Log("Username and/or password must not be empty.");
                    session["AI_USER_EXISTS"] = "No";
                    session["AI_USER_VALID_PASSWORD"] = "No";
                    return ActionResult.Success;
                }

                // Determine whether to validate against a domain or computer
                ContextType contextType = ContextType.Domain;
                // A blank or "." domain selects the local machine, and "." is written back so
                // later reads of DOMAIN_NAME see one form; for example, "" becomes "." with a
                // Machine context.
                if (string.IsNullOrWhiteSpace(domainName) || domainName.Equals("."))
                {
                    session["DOMAIN_NAME"] = ".";
                    contextType = ContextType.Machine;
                }

                // Validate the credentials
                using (PrincipalContext context = (contextType == ContextType.Domain) ? new PrincipalContext(contextType, domainName) : new PrincipalContext(contextType))
                {
                    // The account is looked up before the password is checked, so a missing user
                    // can be reported apart from a bad password.
                    UserPrincipal principal = UserPrincipal.FindByIdentity(context, IdentityType.SamAccountName, userName);
                    if (principal == null)
                    {
                        session.Log("User {0} not found.", userName);
                        session["AI_USER_EXISTS"] = "No";
                        session["AI_USER_VALID_PASSWORD"] = "No";
                        return ActionResult.Success;
                    }
                    if (!context.ValidateCredentials(userName, userPassword))
                    {
                        session.Log("Invalid user crendetials for user {0}", userName);
                        session["AI_USER_EXISTS"] = "Yes";
                        session["AI_USER_VALID_PASSWORD"] = "No";
                        return ActionResult.Success;
                    }
                    session["AI_USER_EXISTS"] = "Yes";
                    session["AI_USER_VALID_PASSWORD"] = "Yes";
                }

            }
            catch (Exception e)
            {
                // The catch sets neither flag.
                session.Log("Error in VerifyUserCredentials: " + e.Message);
                return ActionResult.Failure;
            }

            return ActionResult.Success;
        }
    }
}
