namespace ToolbarTerminator.Entities.IE
{
    /// <summary>
    /// An IE search scope, by the full path of its registry key.
    /// </summary>
    public class IESearchProvider : CrapItem
    {
        public IESearchProvider(string keyPath)
            : base(CrapType.Ie)
        {
            KeyPath = keyPath;
        }

        public string KeyPath { get; set; }

        public override bool Remove()
        {
            return DeleteRegistry(KeyPath, null);
        }
    }
}
