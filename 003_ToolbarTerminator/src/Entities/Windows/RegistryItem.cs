namespace ToolbarTerminator.Entities.Windows
{
    /// <summary>
    /// A registry key (ValueName null) or value, by the key's full path.
    /// </summary>
    public class RegistryItem : CrapItem
    {
        public RegistryItem(string keyName, string valueName)
            : this(CrapType.System, keyName, valueName)
        {
        }

        protected RegistryItem(CrapType crapType, string keyName, string valueName)
            : base(crapType)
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
