using System;
using System.Collections.Generic;
using Xunit;

namespace WelteRex.Waypoint.LLM.Tests
{
    /// <summary>
    /// LLMClass keeps its callback in a static field, so its tests stay in this one class, which
    /// xunit runs as one collection, one test at a time.
    /// </summary>
    public class LLMClassTests
    {
        [Fact]
        public void NewInstanceGivesTheDefaultLicenseServerPath()
        {
            LLMClass llm = new LLMClass();

            Assert.Equal("license.example:8443", llm.GetLicenseServerPath());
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
