// Stand-in for the company's web services: the console entry of the HTTP stand-in
// (see WebServicesHost). Usage: WebServices <port> <files-folder> <upload-folder>
using System;
using System.Threading;

namespace WebServices
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length != 3 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: WebServices <port> <files-folder> <upload-folder>");
                return 2;
            }

            WebServicesHost host = new WebServicesHost(port, args[1], args[2]);
            host.Start();
            Console.WriteLine("Web services stand-in on " + host.Url + " serving " + args[1] + ", uploads to " + args[2]);

            // Runs until the process is stopped (Ctrl+C or a signal).
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e)
            {
                e.Cancel = true;
                stop.Set();
            };
            stop.WaitOne();
            host.Stop();
            return 0;
        }
    }
}
