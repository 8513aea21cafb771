using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace BraveLor
{
    /// <summary>
    /// Registers the service with Windows' service manager (used by ManagedInstallerClass).
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            Installers.Add(new ServiceProcessInstaller { Account = ServiceAccount.LocalSystem });
            Installers.Add(new ServiceInstaller
            {
                ServiceName = "BraveLor",
                DisplayName = "BraveLor",
                StartType = ServiceStartMode.Automatic
            });
        }
    }
}
