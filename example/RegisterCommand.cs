// register: opens the activation wizard for LicensedProduct, with the licence server stand-in behind it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Elmelio.Dts.Component;
using LicenseServerStandIn;

namespace Elmelio.Dts.Example
{
    public static class RegisterCommand
    {
        public static int Run(string[] args)
        {
            try
            {
                new LicensedProduct();
                Console.WriteLine("LicensedProduct: licensed.");
            }
            catch (LicenseException ex)
            {
                Console.WriteLine("LicensedProduct: " + ex.Message);
            }

            using (LicenseServer server = new LicenseServer())
            {
                // The service client keeps the URL its code names; the proxy it honours carries the call
                // to the stand-in on this machine.
                WebRequest.DefaultWebProxy = new WebProxy(server.ProxyAddress);
                Console.WriteLine("Licence server stand-in as proxy: " + server.ProxyAddress);

                using (RegisterWizard wizard = new RegisterWizard(typeof(LicensedProduct), null, SystemIcons.Application))
                {
                    Application.Run(wizard);
                    Console.WriteLine("Wizard closed: " + wizard.DialogResult);
                }
            }
            return 0;
        }
    }
}
