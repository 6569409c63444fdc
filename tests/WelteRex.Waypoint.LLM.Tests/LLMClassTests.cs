/*
 * Checks LLMClass against settings files in the working folder. A test either writes a file or
 * does not, builds instances, and compares the licence server path, the last error and the saved
 * file with expected values. The constructor and Dispose move the process into a new temp folder
 * and back, then delete that folder, so no test sees another test's file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace WelteRex.Waypoint.LLM.Tests
{
    /// <summary>
    /// LLMClass keeps its callback in a static field and its settings file in the working folder,
    /// so its tests stay in this one class, which xunit runs as one collection, one test at a
    /// time, each in a fresh temp folder as the working folder.
    /// </summary>
    public class LLMClassTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the former folder is captured
        /// before the working folder changes.
        /// </summary>
        string mFormerFolder = Directory.GetCurrentDirectory();
        string mFolder = Directory.CreateTempSubdirectory().FullName;

        public LLMClassTests()
        {
            Directory.SetCurrentDirectory(mFolder);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(mFormerFolder);
            Directory.Delete(mFolder, true);
        }

        static void WriteSettings(string address, string port)
        {
            // Address elements outside FlexNetOperationsLicenseServer, before and after it, are decoys.
            string decoy = "<Proxy><Address>decoy.example</Address></Proxy>";
            File.WriteAllText("LLMSettings.xml", "<LLMSettings>" + decoy + "<FlexNetOperationsLicenseServer><Address>" + address
                + "</Address><Port>" + port + "</Port></FlexNetOperationsLicenseServer>" + decoy + "</LLMSettings>");
        }

        [Fact]
        public void WithoutSettingsFileTheDefaultsStayAndTheErrorNamesTheFile()
        {
            LLMClass llm = new LLMClass();

            // With no file, the path is the default host and port joined by a colon.
            Assert.Equal("license.example:8443", llm.GetLicenseServerPath());
            Assert.Contains("LLMSettings.xml", llm.GetLastError());
        }

        [Fact]
        public void SettingsFileSetsTheLicenseServerPath()
        {
            WriteSettings("licenses.test", "27000");

            LLMClass llm = new LLMClass();

            Assert.Equal("licenses.test:27000", llm.GetLicenseServerPath());
            Assert.Equal("No error set", llm.GetLastError());
        }

        [Fact]
        public void SavedSettingsAreReadBackByANewInstance()
        {
            WriteSettings("licenses.test", "27000");
            LLMClass llm = new LLMClass();
            // Deleting the file after loading shows that SaveLLMSettings writes the values held in
            // memory, which a fresh instance then reads back.
            File.Delete("LLMSettings.xml");

            Assert.True(llm.SaveLLMSettings());

            Assert.Equal("licenses.test:27000", new LLMClass().GetLicenseServerPath());
        }

        [Fact]
        public void PortThatIsNotANumberKeepsTheAddressReadAndTheDefaultPort()
        {
            WriteSettings("licenses.test", "eighty");

            LLMClass llm = new LLMClass();

            Assert.Equal("licenses.test:8443", llm.GetLicenseServerPath());
            // The expected text comes from the FormatException that Convert.ToInt32 raises for the
            // same input, so its wording is not fixed here; the address read before the port
            // stays.
            Assert.Equal(Assert.Throws<FormatException>(() => Convert.ToInt32("eighty")).Message, llm.GetLastError());
        }

        [Fact]
        public void MessagesReachTheHostUntilTheCallbackIsClearedOrDisposed()
        {
            List<string> messages = new List<string>();
            AddMessageDelegate record = (type, text) => messages.Add(type + ": " + text);
            LLMClass llm = new LLMClass();

            llm.SetAddMessageDelegate(record);
            LLMClass.RaiseMessage(MessageType.Warning, "low disk");
            LLMClass.RaiseMessage((MessageType)0, "raw zero");
            llm.SetAddMessageDelegate(null);
            LLMClass.RaiseMessage(MessageType.Message, "after null");
            llm.SetAddMessageDelegate(record);
            llm.Dispose();
            LLMClass.RaiseMessage(MessageType.Message, "after dispose");
            llm.SetAddMessageDelegate(record);
            new LLMClass();
            LLMClass.RaiseMessage(MessageType.Message, "after new instance");

            // Only messages raised while a callback is set arrive. Each set posts a DebugMessage,
            // type zero prints as FatalError, and a null callback, Dispose or a new instance each
            // stop delivery.
            Assert.Equal(new[]
            {
                "DebugMessage: AddMessage Delegate has been set",
                "Warning: low disk",
                "FatalError: raw zero",
                "DebugMessage: AddMessage Delegate has been set",
                "DebugMessage: AddMessage Delegate has been set",
            }, messages);
        }
    }
}
