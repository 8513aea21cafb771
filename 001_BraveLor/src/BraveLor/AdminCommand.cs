using System;

namespace BraveLor
{
    /// <summary>
    /// A privileged command that the program sends to the service; the service runs Execute and
    /// sends the result back.
    /// </summary>
    [Serializable]
    public abstract class AdminCommand
    {
        public abstract object Execute();
    }
}
