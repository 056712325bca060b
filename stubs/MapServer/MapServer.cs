// Stand-in for the map server's database (its HTTP interface, which MongoDBMap reads): GET /<db>/<collection>/
// answers with the file <root>/<db>/<collection>.json (404 when there is none), on this machine only.
// Start: dotnet run --project stubs/MapServer [-- <root> [<host> [<port>]]] (data/MapServer, 127.0.0.1, 28017).
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace MapServer
{
    public class Server : IDisposable
    {
        public const int DefaultPort = 28017;

        private readonly HttpListener m_Listener = new HttpListener();
        private readonly string m_Root;

        public Server(string root, string host = "127.0.0.1", int port = DefaultPort)
        {
            m_Root = root;
            m_Listener.Prefixes.Add("http://" + host + ":" + port + "/");
            m_Listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = m_Listener.GetContext();
                }
                catch (Exception)
                {
                    return; // closed
                }
                string file = Path.Combine(m_Root, context.Request.Url.AbsolutePath.Trim('/') + ".json");
                using (HttpListenerResponse response = context.Response)
                {
                    if (!File.Exists(file))
                    {
                        response.StatusCode = 404;
                        continue;
                    }
                    byte[] body = File.ReadAllBytes(file);
                    response.ContentType = "application/json";
                    response.ContentLength64 = body.Length;
                    response.OutputStream.Write(body, 0, body.Length);
                }
            }
        }

        public void Dispose()
        {
            m_Listener.Close();
        }

        public static void Main(string[] args)
        {
            string root = args.Length > 0 ? args[0] : "data/MapServer";
            string host = args.Length > 1 ? args[1] : "127.0.0.1";
            int port = args.Length > 2 ? int.Parse(args[2]) : DefaultPort;
            using (new Server(root, host, port))
            {
                Console.WriteLine("map server: " + Path.GetFullPath(root) + " at http://" + host + ":" + port + "/");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
