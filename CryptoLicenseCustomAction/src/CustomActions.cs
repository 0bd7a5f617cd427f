/*
 * Windows Installer custom action that reads the product name and license product ID from session
 * properties, asks CheckUpLicense for the current license, and saves its key for non-trial
 * licenses. Any exception is logged to the installer session and reported as Failure.
 */
using System;
using System.IO;
using System.ComponentModel;
using Microsoft.Deployment.WindowsInstaller;
using Telmevio.Licensing;


namespace CryptoLicenseCustomAction
{
    [RunInstaller(true)]
    public class CustomActions
    {
        [CustomAction]
        public static ActionResult StoreCurrentLicense(Session session)
        {
            try
            {
                string productName = session["PRODUCTNAME"];
                string LicProdID = session["LICPRODID"];
                // The path is CommonApplicationData\<PRODUCTNAME>\license.lic.
                string appDataLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                                         productName, "license.lic");
                var licManager = new CheckUpLicense(LicProdID);
                // Trial licenses write nothing. An existing file is overwritten.
                if (!licManager.IsTrial) File.WriteAllText(appDataLocation, licManager.LicenseKey);

            }
            catch(Exception e)
            {
                // Only the exception message goes to the installer log.
                session.Log(e.Message);
                return ActionResult.Failure;
            }

            return ActionResult.Success;
        }
    }
}
