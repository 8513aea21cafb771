using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using BraveLor.Utils;

namespace BraveLor
{
    /// <summary>
    /// The program's side of the service: sends a command over the pipe and returns its result.
    /// </summary>
    public static class AdminHelper
    {
        private const int ConnectTimeout = 2000;

        /// <summary>
        /// The command's result; null when the service does not answer or the command gave none.
        /// </summary>
        public static object ExecuteCommand(AdminCommand command)
        {
            var answer = Send(CommandHelper.SerializeCommand(command));
            return string.IsNullOrEmpty(answer) ? null : CommandHelper.DeserializeCommand(answer);
        }

        /// <summary>
        /// Sends one line and returns the answer line, or null when the service is not reachable.
        /// While the service is between two connections the pipe is briefly missing, so a failed
        /// try is repeated until the timeout.
        /// </summary>
        internal static string Send(string line)
        {
            var deadline = DateTime.Now.AddMilliseconds(ConnectTimeout);
            while (true)
            {
                try
                {
                    using (var pipe = new NamedPipeClientStream(".", AdminService.PipeName, PipeDirection.InOut))
                    {
                        pipe.Connect(ConnectTimeout);
                        var writer = new StreamWriter(pipe) { AutoFlush = true };
                        writer.WriteLine(line);
                        return new StreamReader(pipe).ReadLine();
                    }
                }
                catch (Exception)
                {
                    if (DateTime.Now > deadline)
                        return null;
                    Thread.Sleep(50);
                }
            }
        }
    }
}
