namespace ToolbarTerminator.Entities.Firefox
{
    /// <summary>
    /// An extension id registered as a value under a Firefox Extensions key.
    /// </summary>
    public class FirefoxRegPlugin : CrapItem
    {
        public FirefoxRegPlugin(string keyName, string valueName)
            : base(CrapType.Firefox)
        {
            KeyName = keyName;
            ValueName = valueName;
        }

        public string KeyName { get; set; }

        public string ValueName { get; set; }

        public override bool Remove()
        {
            return DeleteRegistry(KeyName, ValueName);
        }
    }
}
