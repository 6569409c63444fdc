using System;
using WelteRex.Waypoint.LLM;

namespace Example
{
    /// <summary>
    /// Uses the library as a host does: reads LLMSettings.xml from the working folder, prints the
    /// licence server and the messages it is sent, and saves the settings back.
    /// </summary>
    class Program
    {
        static void Main()
        {
            LLMClass llm = new LLMClass();
            llm.SetAddMessageDelegate((MessageType type, String message) => Console.WriteLine("{0}: {1}", type, message));
            Console.WriteLine("License server: {0}", llm.GetLicenseServerPath());
            Console.WriteLine("Last error: {0}", llm.GetLastError());
            bool saved = llm.SaveLLMSettings();
            Console.WriteLine("Settings saved: {0}", saved);
            llm.Dispose();
        }
    }
}
