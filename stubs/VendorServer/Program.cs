// Stand-in for the vendor's web server, which is not available: it takes missing-toolbar reports
// and serves the toolbar definitions file, on a loopback port.
//   mono VendorServer.exe <port> <folder>
// POST .../<appname>/report.php (form fields em, message, encrypted): the report is stored as
// <folder>/reports/<time>.txt and the answer is "true". GET of any other path serves the file
// of that name placed in <folder>, e.g. /ToolbarDefinitions.json.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace VendorServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            var port = int.Parse(args[0]);
            var folder = Path.GetFullPath(args.Length > 1 ? args[1] : ".");
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Listening on http://127.0.0.1:" + port + "/, folder " + folder);

            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Handle(context, folder);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private static void Handle(HttpListenerContext context, string folder)
        {
            var request = context.Request;
            var fileName = Path.GetFileName(request.Url.AbsolutePath);

            if (request.HttpMethod == "POST" && fileName == "report.php")
            {
                var fields = HttpUtility.ParseQueryString(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd());
                var reports = Directory.CreateDirectory(Path.Combine(folder, "reports")).FullName;
                File.WriteAllText(Path.Combine(reports, DateTime.Now.Ticks + ".txt"),
                    "em=" + fields["em"] + "\nencrypted=" + fields["encrypted"] + "\nmessage=" + fields["message"] + "\n");
                Write(context.Response, Encoding.UTF8.GetBytes("true"));
                return;
            }

            var path = Path.Combine(folder, fileName);
            if (request.HttpMethod == "GET" && fileName.Length > 0 && File.Exists(path))
            {
                Write(context.Response, File.ReadAllBytes(path));
                return;
            }
            context.Response.StatusCode = 404;
        }

        private static void Write(HttpListenerResponse response, byte[] body)
        {
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
