namespace TTCommons
{
    public enum BrowserType
    {
        Ie,
        Firefox,
        Chrome
    }
}
