using System;
using System.IO;
using System.ServiceProcess;
using System.Configuration.Install;
using System.Reflection;
using System.Security.Principal;

namespace BraveLor
{
    static class Program
    {
        private static string ServiceName = "BraveLor";

        static void Main(string[] args)
        {
            if (Environment.UserInteractive)
            {
                try
                {
                    switch (string.Concat(args))
                    {
                        case "/install":
                            if (GetServiceController(ServiceName) == null)
                                InstallService();
                            break;

                        case "/uninstall":
                            if (GetServiceController(ServiceName) !=null)
                                UninstallService();
                            break;
                        case "/start":
                            if (GetServiceController(ServiceName)!=null)
                                StartService();
                            else
                                InstallService();
                            break;
                    }
                }
                catch (Exception ex)
                {
                    File.WriteAllText(@"C:\ServiceLog.txt", ex.Message + "\r\n" + ex.StackTrace);
                }
            }
            else
            {
                ServiceBase.Run(new AdminService());
            }
            
        }

        private static void UninstallService()
        {
            var service = GetServiceController(ServiceName);
            if (service != null)
            {
                service.Stop();
                service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(20)); 

                ManagedInstallerClass.InstallHelper(new string[] {
                    "/u",  
                    Assembly.GetExecutingAssembly().Location  
                });
            }
        }

        private static void StartService()
        {
            var service = GetServiceController(ServiceName);
            service.Start();
            service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(20));
        }

        private static void InstallService()
        {

            var subinacl = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "subinacl.exe");
            var arguments = "/service BraveLor /grant=" + AccountName(WellKnownSidType.BuiltinUsersSid) + "=T";

            ManagedInstallerClass.InstallHelper(new string[] {
                Assembly.GetExecutingAssembly().Location
            });

            var psi = new System.Diagnostics.ProcessStartInfo()
            {
                FileName = subinacl,
                Arguments = arguments,
            };            
            System.Diagnostics.Process.Start(psi);
        }

        private static ServiceController GetServiceController(string serviceName)
        {
            var services = ServiceController.GetServices();
            foreach (var service in services)
            {
                if (string.Equals(service.ServiceName, serviceName, StringComparison.OrdinalIgnoreCase))
                    return service;
            }
            return null;
        }

        private static string AccountName(WellKnownSidType sid)
        {
            return new SecurityIdentifier(sid, null).Translate(typeof(NTAccount)).ToString();
        }

    }
}
