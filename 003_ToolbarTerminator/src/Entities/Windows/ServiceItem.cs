namespace ToolbarTerminator.Entities.Windows
{
    /// <summary>
    /// An installed Windows service of a definition; its registration is deleted and Windows must
    /// restart to drop it.
    /// </summary>
    public class ServiceItem : CrapItem
    {
        public const string ServicesKey = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services";

        public ServiceItem(string serviceName)
            : base(CrapType.System)
        {
            ServiceName = serviceName;
        }

        public string ServiceName { get; set; }

        public override bool Remove()
        {
            NeedWindowsRestart = true;
            return DeleteRegistry(ServicesKey + @"\" + ServiceName, null);
        }
    }
}
