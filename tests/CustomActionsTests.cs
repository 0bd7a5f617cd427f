/*
 * Tests both custom actions against in-memory sessions and an account store written to a fresh
 * temporary folder. The static constructor writes that store before any test runs. Verify fills
 * the credential properties, checks the action's result and returns the session, so each test can
 * read the properties the action set.
 */
using System;
using System.IO;
using Microsoft.Deployment.WindowsInstaller;
using Xunit;
using License = CryptoLicenseCustomAction.CustomActions;
using Credentials = Telmevio.WindowsInstaller.CustomActions.CustomActions;

public class CustomActionsTests
{
    static CustomActionsTests()
    {
        // A random folder name keeps separate runs from reading or overwriting one another's
        // stores.
        string stores = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(stores);
        File.WriteAllText(Path.Combine(stores, Environment.MachineName), "alice secret\n");
        Environment.SetEnvironmentVariable("PRINCIPAL_STORES", stores);
    }

    static Session Verify(string domain, string user, string password, ActionResult expected)
    {
        var session = new Session();
        session["DOMAIN_NAME"] = domain;
        session["USER_NAME"] = user;
        session["USER_PASSWORD"] = password;
        Assert.Equal(expected, Credentials.VerifyUserCredentials(session));
        return session;
    }

    [Fact]
    public void TrialLicenceIsNotStored()
    {
        var session = new Session();
        session["PRODUCTNAME"] = "Product";
        session["LICPRODID"] = "1";
        Assert.Equal(ActionResult.Success, License.StoreCurrentLicense(session));
        Assert.False(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Product", "license.lic")));
    }

    [Fact]
    public void RightAccountOfThisComputerIsValid()
    {
        Session session = Verify("", "alice", "secret", ActionResult.Success);
        Assert.Equal(".", session["DOMAIN_NAME"]);
        Assert.Equal("Yes", session["AI_USER_EXISTS"]);
        Assert.Equal("Yes", session["AI_USER_VALID_PASSWORD"]);
    }

    [Fact]
    public void WrongInputIsReported()
    {
        // Unknown user names still return Success, so the outcome is read from the two properties
        // instead.
        foreach (Session session in new[] { Verify("", " ", "secret", ActionResult.Success), Verify(".", "bob", "secret", ActionResult.Success) })
        {
            Assert.Equal("No", session["AI_USER_EXISTS"]);
            Assert.Equal("No", session["AI_USER_VALID_PASSWORD"]);
        }
        // Passwords are compared exactly, so "Secret" fails against "secret" even though the
        // account exists.
        Assert.Equal("No", Verify(".", "alice", "Secret", ActionResult.Success)["AI_USER_VALID_PASSWORD"]);
    }

    [Fact]
    public void DomainWithoutStoreFails()
    {
        // No file named "nowhere" exists in the store folder, so opening that domain throws, and
        // the action is expected to report Failure.
        Verify("nowhere", "alice", "secret", ActionResult.Failure);
    }
}
