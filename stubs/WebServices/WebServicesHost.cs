// Stand-in for the company's web services (update check, catalog pages, content package
// downloads and the DVD order upload), which can't be had here. It is a small HTTP server bound
// to 127.0.0.1: GET and HEAD serve the files of one folder, PUT and POST store the request body
// as a file in another folder. It holds no answers of its own; whatever it serves is a real file.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace WebServices
{
    /// <summary>
    /// The HTTP stand-in. Start it from the command line (Program) or in-process (tests).
    /// </summary>
    public class WebServicesHost
    {
        private readonly int _port;
        private readonly string _filesFolder;
        private readonly string _uploadFolder;
        private HttpListener _listener;
        private Thread _thread;

        public WebServicesHost(int port, string filesFolder, string uploadFolder)
        {
            _port = port;
            _filesFolder = Path.GetFullPath(filesFolder);
            _uploadFolder = Path.GetFullPath(uploadFolder);
        }

        /// <summary>The address the stand-in answers on, ending with a slash.</summary>
        public string Url
        {
            get { return "http://127.0.0.1:" + _port + "/"; }
        }

        public void Start()
        {
            Directory.CreateDirectory(_filesFolder);
            Directory.CreateDirectory(_uploadFolder);

            _listener = new HttpListener();
            _listener.Prefixes.Add(Url);
            _listener.Start();

            _thread = new Thread(Serve);
            _thread.IsBackground = true;
            _thread.Start();
        }

        public void Stop()
        {
            if (_listener != null)
            {
                _listener.Close();
                _listener = null;
            }
            if (_thread != null)
            {
                _thread.Join(2000);
                _thread = null;
            }
        }

        private void Serve()
        {
            HttpListener listener = _listener;
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    // The listener was closed by Stop.
                    break;
                }
                ThreadPool.QueueUserWorkItem(Answer, context);
            }
        }

        private void Answer(object state)
        {
            HttpListenerContext context = (HttpListenerContext)state;
            HttpListenerResponse response = context.Response;
            try
            {
                string method = context.Request.HttpMethod;
                if (method == "GET" || method == "HEAD")
                {
                    SendFile(context, method == "HEAD");
                }
                else if (method == "PUT" || method == "POST")
                {
                    StoreUpload(context);
                }
                else
                {
                    response.StatusCode = 405;
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(context.Request.HttpMethod + " " + context.Request.Url + ": " + ex.Message);
                try { response.StatusCode = 500; } catch (Exception) { }
            }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }

        private void SendFile(HttpListenerContext context, bool headOnly)
        {
            HttpListenerResponse response = context.Response;
            string relative = RelativePath(context.Request.Url);
            string file = relative == null ? null : Path.Combine(_filesFolder, relative);

            if (file != null && Directory.Exists(file))
            {
                // The site root (or a folder) answers with its index page, if there is one.
                file = Path.Combine(file, "index.htm");
            }

            if (file == null || !File.Exists(file))
            {
                response.StatusCode = 404;
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " 404");
                return;
            }

            response.ContentType = ContentType(file);
            FileInfo info = new FileInfo(file);
            response.ContentLength64 = info.Length;
            if (!headOnly)
            {
                using (FileStream input = File.OpenRead(file))
                {
                    input.CopyTo(response.OutputStream);
                }
            }
            Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " 200");
        }

        private void StoreUpload(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            string name = Path.GetFileName(Uri.UnescapeDataString(context.Request.Url.AbsolutePath));
            if (string.IsNullOrEmpty(name))
            {
                response.StatusCode = 400;
                return;
            }

            // Written under a temporary name first, so a reader never sees a half-received file.
            string target = Path.Combine(_uploadFolder, name);
            string partial = target + ".part";
            using (FileStream output = File.Create(partial))
            {
                context.Request.InputStream.CopyTo(output);
            }
            if (File.Exists(target))
            {
                File.Delete(target);
            }
            File.Move(partial, target);

            response.StatusCode = 201;
            Console.WriteLine(context.Request.HttpMethod + " " + name + " stored");
        }

        /// <summary>
        /// The request path as a path below the files folder, or null when it would leave it.
        /// </summary>
        private string RelativePath(Uri url)
        {
            string path = Uri.UnescapeDataString(url.AbsolutePath).TrimStart('/');
            path = path.Replace('/', Path.DirectorySeparatorChar);
            string full = Path.GetFullPath(Path.Combine(_filesFolder, path));
            string root = _filesFolder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (full != _filesFolder.TrimEnd(Path.DirectorySeparatorChar) && !full.StartsWith(root, StringComparison.Ordinal))
            {
                return null;
            }
            return path;
        }

        private static string ContentType(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".htm":
                case ".html": return "text/html";
                case ".txt": return "text/plain";
                case ".xml": return "text/xml";
                case ".js": return "application/javascript";
                case ".css": return "text/css";
                case ".png": return "image/png";
                case ".gif": return "image/gif";
                case ".jpg":
                case ".jpeg": return "image/jpeg";
                default: return "application/octet-stream";
            }
        }
    }
}
