using System.Linq;

namespace ToolbarTerminator.Entities.IE
{
    /// <summary>
    /// An IE add-on by its CLSID: its class registrations, extension and browser helper object
    /// keys and toolbar values are deleted.
    /// </summary>
    public class IEExtension : CrapItem
    {
        private static readonly string[] Keys =
        {
            @"HKEY_CURRENT_USER\Software\Classes\CLSID",
            @"HKEY_LOCAL_MACHINE\Software\Classes\CLSID",
            @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\Internet Explorer\Extensions",
            @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects",
            @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Internet Explorer\Extensions",
            @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects"
        };

        private static readonly string[] ToolbarKeys =
        {
            @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\Internet Explorer\Toolbar",
            @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Internet Explorer\Toolbar"
        };

        public IEExtension(string id)
            : base(CrapType.Ie)
        {
            Id = id;
        }

        public string Id { get; set; }

        public override bool Remove()
        {
            var keysRemoved = Keys.Select(key => DeleteRegistry(key + @"\" + Id, null)).ToList();
            var valuesRemoved = ToolbarKeys.Select(key => DeleteRegistry(key, Id)).ToList();
            return keysRemoved.Concat(valuesRemoved).All(removed => removed);
        }
    }
}
