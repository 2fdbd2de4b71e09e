// The device stand-in's exe (it plays the Android phone): boots the app, then reads one command a line from standard
// input and prints the screen after each one. With --serve (used by Phone.Boot) each screen ends with a line
// holding only U+0004 and the app's own console output goes to standard error.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace DeviceStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            bool serve = args.Contains("--serve");
            TextWriter screens = Console.Out;
            if (serve)
            {
                screens = new StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false)) { AutoFlush = true };
                Console.SetOut(Console.Error);
                Console.InputEncoding = new UTF8Encoding(false);
            }
            var session = new PhoneSession();
            string first;
            try
            {
                first = session.Start(args.Where(a => a != "--serve").ToArray());
            }
            catch (ArgumentException e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine("usage: mono Device.exe [--tablet] [--cloud FILE] [--data DIR]");
                return 2;
            }
            Show(screens, first, serve);
            string line;
            while (!session.Closed && (line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                if (!serve && Console.IsInputRedirected)
                {
                    screens.WriteLine("> " + line);
                }
                Show(screens, session.Send(line), serve);
            }
            session.Stop();
            return 0;
        }

        static void Show(TextWriter screens, string screen, bool serve)
        {
            screens.Write(screen);
            if (serve)
            {
                screens.WriteLine(Phone.EndOfScreen);
            }
            screens.Flush();
        }
    }
}
