using System;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading;
using BraveLor.Utils;

namespace BraveLor
{
    /// <summary>
    /// The Windows service. It listens on the named pipe "BraveLor" for one command a connection
    /// (a base64 line from CommandHelper.SerializeCommand), executes it and answers with the
    /// serialized result, or an empty line when there is none.
    /// </summary>
    public class AdminService : ServiceBase
    {
        public const string PipeName = "BraveLor";

        private Thread _listener;

        public AdminService()
        {
            ServiceName = "BraveLor";
        }

        /// <summary>
        /// True when the service answers on its pipe.
        /// </summary>
        public static bool IsRunning
        {
            get { return AdminHelper.Send("") != null; }
        }

        public static void Log(Exception ex)
        {
            try
            {
                var path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "BraveLor.log");
                File.AppendAllText(path, DateTime.Now + " " + ex + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }

        protected override void OnStart(string[] args)
        {
            _listener = new Thread(Listen) { IsBackground = true };
            _listener.Start();
        }

        protected override void OnStop()
        {
            _listener = null;
        }

        private void Listen()
        {
            while (_listener != null)
            {
                try
                {
                    using (var pipe = CreatePipe())
                    {
                        pipe.WaitForConnection();
                        var reader = new StreamReader(pipe);
                        var writer = new StreamWriter(pipe) { AutoFlush = true };
                        var line = reader.ReadLine();
                        var command = string.IsNullOrEmpty(line) ? null : CommandHelper.DeserializeCommand(line) as AdminCommand;
                        var result = command == null ? null : command.Execute();
                        writer.WriteLine(result == null ? "" : SerializeResult(result));
                        // waits until the client has read the answer and closed its end
                        reader.ReadLine();
                    }
                }
                catch (Exception ex)
                {
                    Log(ex);
                }
            }
        }

        /// <summary>
        /// The service runs as LocalSystem; on Windows the pipe lets every signed-in user talk to it.
        /// </summary>
        private static NamedPipeServerStream CreatePipe()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return new NamedPipeServerStream(PipeName, PipeDirection.InOut);

            var security = new PipeSecurity();
            security.AddAccessRule(new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null),
                PipeAccessRights.ReadWrite, AccessControlType.Allow));
            security.AddAccessRule(new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null),
                PipeAccessRights.FullControl, AccessControlType.Allow));
            return new NamedPipeServerStream(PipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte,
                PipeOptions.None, 4096, 4096, security);
        }

        private static string SerializeResult(object result)
        {
            using (var memoryStream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(memoryStream, result);
                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }
    }
}
