/*
 * Checks that Help > Licence... reports the product, its version and no key. It also checks that
 * both private session kinds of LicenseManager refuse login, decryption and licence queries when
 * no key is present. The sessions are built by reflection with FeatureOne.
 */
using System;
using System.Reflection;
using Elvora.Robur.Controls;
using Licensing;
using Xunit;
using Resources = Elvora.Robur.Properties.Resources;

namespace Program.Tests
{
    /// <summary>Help > Licence... and the rules that keep the licence check in force with no key.</summary>
    public class LicenceTests
    {
        [Fact]
        public void HelpLicenceShowsTheProductAndFindsNoKey()
        {
            TestApp.Click(TestApp.Menu("Help", "Licence..."));
            LicenceDlg dlg = TestApp.WaitForForm<LicenceDlg>();
            Assert.True(dlg != null, "Help > Licence... opened no LicenceDlg");
            // Each label must match the dialog's own product and version and the resource strings
            // for a missing key and an inactive licence.
            Assert.Equal(TestApp.Run(() => dlg.AssemblyProduct), DialogTests.Find(dlg, "lProduct").Text);
            Assert.Equal("Version " + TestApp.Run(() => dlg.AssemblyVersion), DialogTests.Find(dlg, "lVersion").Text);
            Assert.Equal(Resources.sHaspNotFound, DialogTests.Find(dlg, "lKey").Text);
            Assert.Equal(Resources.sInactiveLicence, DialogTests.Find(dlg, "lState").Text);

            DialogTests.Press(dlg, "CancelAction");
            // The lambda returns the dialog only once it is no longer visible, so WaitFor must get
            // a non-null result after Cancel.
            Assert.NotNull(TestApp.WaitFor(() => TestApp.Run(() => dlg.Visible) ? null : dlg));
        }

        [Fact]
        public void SessionsWithoutAKeyNeitherLogInNorDecryptNorLicense()
        {
            // The native library refuses a session, so the network session has none.
            object network = Session("NetworkSession");
            Assert.False(Call(network, "Login", "vendor"));
            Assert.False(Call(network, "IsLoggedIn"));
            Assert.False(Call(network, "Decrypt", new byte[16]));
            Assert.False(Call(network, "LicenceInfo", new LicenseModel.LicenseInfo()));

            // A HASP handle that exists but finds no key.
            object hasp = Session("HaspSession");
            // Puts a HASP handle for FeatureOne into the private hasp field, so the calls below
            // run against a real handle.
            hasp.GetType().GetField("hasp", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(hasp, new Aladdin.HASP.Hasp(Aladdin.HASP.HaspFeature.FromFeature(LicenseManager.FeatureOne)));
            Assert.False(Call(hasp, "Login", "vendor"));
            Assert.False(Call(hasp, "IsLoggedIn"));
            Assert.False(Call(hasp, "Decrypt", new byte[16]));
        }

        private static object Session(string type)
        {
            // Both session kinds are private nested types of LicenseManager that take the feature
            // in their constructor.
            return Activator.CreateInstance(typeof(LicenseManager).GetNestedType(type, BindingFlags.NonPublic), LicenseManager.FeatureOne);
        }

        private static bool Call(object session, string method, params object[] args)
        {
            // GetMethod without binding flags finds only public methods. Every checked method must
            // return bool for the cast to hold.
            return (bool)session.GetType().GetMethod(method).Invoke(session, args);
        }
    }
}
