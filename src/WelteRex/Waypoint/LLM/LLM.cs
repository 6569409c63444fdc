/*
 * Manages license-server settings and one native object slot. The constructor sets defaults, then
 * overrides address and port from an XML settings file; SaveLLMSettings writes them back in the
 * same element shape. Messages flow through a static callback shared by every instance, and any
 * instance's constructor or Cleanup clears it. Dispose releases the native object through LLMAPI.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;

namespace WelteRex.Waypoint.LLM
{
    /// <summary>
    /// Signature RaiseMessage calls; the second argument carries the message text.
    /// </summary>
    public delegate void AddMessageDelegate(MessageType type, String name);

    public enum MessageType : int
    {
        FatalError = 0,
        Warning = 1,
        Message = 2,
        DebugMessage = 3,
    }
    
    /// <summary>
    /// Owns one native LLMObject and the license server settings; Dispose frees the native object.
    /// </summary>
    public class LLMClass : IDisposable
    {
        string mLastError;
        string mSETTINGS_FILE;
        string mLicenseServerAddress;
        int mPort;
        /// <summary>
        /// Cleanup frees this only when it is non-null and then resets it to null, so a second
        /// Dispose makes no native call.
        /// </summary>
        unsafe LLMObject* mNative = null;
        /// <summary>
        /// Static, so setting it through one instance changes what RaiseMessage reaches for all
        /// instances.
        /// </summary>
        static AddMessageDelegate AddMessageCallback;

        public static String defaultActivatorInfo = "i.e. John Doe's PC...";

        public unsafe LLMClass()
        {
            // Init must run before ReadSettingsFromXmlFile so the file only overrides defaults. A
            // missing file, or one without a FlexNetOperationsLicenseServer element, leaves the
            // defaults in place.
            Init();
            ReadSettingsFromXmlFile();
            mNative = null;
            // Because the callback field is static, this also clears a callback that another
            // instance had set.
            AddMessageCallback = null;
        }

        private unsafe void Cleanup()
        {
            if (mNative != null)
            {
                // The object is destroyed while its memory is still allocated, and only then is
                // the memory released.
                LLMAPI.DestroyLLMObject(mNative);
                LLMAPI.FreeMem(mNative);
            }
            mNative = null;
            AddMessageCallback = null;
        }

        public string GetLastError()
        {
            return mLastError;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SaveLLMSettings()
        {
            return WriteSettingsToXmlFile();
        }

        public string GetLicenseServerPath()
        {
            // With the defaults from Init, this yields license.example:8443.
            return String.Format("{0}:{1}", mLicenseServerAddress, mPort);
        }

        public void SetAddMessageDelegate(AddMessageDelegate addmessage)
        {

            AddMessageCallback = addmessage;
            if (AddMessageCallback != null)
            {
                // The callback is invoked at once, so a delegate that throws fails here rather
                // than at the first RaiseMessage.
                AddMessageCallback(MessageType.DebugMessage, "AddMessage Delegate has been set");
            }

        }

        private void Init()
        {
            mLicenseServerAddress = "license.example";
            mPort = 8443;
            mLastError = "No error set";
            mSETTINGS_FILE = "LLMSettings.xml";
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool ReadSettingsFromXmlFile()
        {
            XmlReader reader = null;
            int readLLMsettings;
          
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;

            try
            {
                readLLMsettings = 0;
                reader = XmlReader.Create(mSETTINGS_FILE, settings);
                while (reader.Read())
                {
                    // Only elements inside a FlexNetOperationsLicenseServer element are examined.
                    // If several such sections appear, values from later ones overwrite earlier
                    // ones.
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "FlexNetOperationsLicenseServer")
                    {
                        readLLMsettings = 0;
                        // The flag becomes 1 at the matching end tag, which ends this inner loop;
                        // the outer loop then resumes scanning.
                        while (readLLMsettings == 0 && reader.Read())
                        {
                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Element:

                                    switch (reader.Name)
                                    {
                                        case "Address":
                                            {
                                                mLicenseServerAddress = reader.ReadString();
                                                break;
                                            }
                                        case "Port":
                                            {
                                                // Convert.ToInt32 throws on non-numeric or
                                                // out-of-range text. The general catch then stores
                                                // the message and mPort keeps its previous value,
                                                // while an Address already read stays applied.
                                                mPort = Convert.ToInt32(reader.ReadString());
                                                break;
                                            }
                                    }

                                    break;

                                case XmlNodeType.EndElement:

                                    if (reader.Name == "FlexNetOperationsLicenseServer")
                                    {
                                        readLLMsettings = 1;
                                    }

                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            catch (System.IO.IOException ex)
            {
                // Failures are recorded in mLastError instead of being thrown, so callers learn of
                // them only through GetLastError.
                this.mLastError = ex.Message;
            }
            catch (System.Xml.XmlException ex)
            {
                this.mLastError = ex.Message;
            }
            catch (Exception ex)
            {
                this.mLastError = ex.Message;
            }
            finally
            {
                // The finally block closes the reader on both success and failure, which releases
                // the file handle.
                if (reader != null && reader.ReadState != ReadState.Closed)
                {
                    reader.Close();
                }
            }

            // Reached on every path, including after a caught exception, so the result carries no
            // success information.
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool WriteSettingsToXmlFile()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "    ";

            // XmlWriter.Create replaces an existing file of the same name. Nothing here catches
            // exceptions, so a write failure propagates to the caller of SaveLLMSettings.
            XmlWriter writer = XmlWriter.Create(mSETTINGS_FILE, settings);
            writer.WriteStartDocument();
            // This produces the LLMSettings / FlexNetOperationsLicenseServer / Address and Port
            // shape that ReadSettingsFromXmlFile scans for. With the defaults, that is Address
            // license.example and Port 8443.
            writer.WriteStartElement("LLMSettings");

            // Write out llm settings
            writer.WriteStartElement("FlexNetOperationsLicenseServer");
            writer.WriteElementString("Address", mLicenseServerAddress);
            writer.WriteElementString("Port", mPort.ToString());
            writer.WriteEndElement();

            writer.WriteEndElement();

            // Finish writing out XML
            writer.Flush();
            writer.WriteEndDocument();

            // Shut down
            writer.Close();

            return true;
        }

        internal static void RaiseMessage(MessageType type, String message)
        {
            // Without a callback, the message is silently dropped.
            if (AddMessageCallback != null)
            {
                AddMessageCallback(type, message);
            }
        }

        /// <summary>
        /// Only the disposing path frees the native object; when bDisposing is false, nothing
        /// happens.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            if (bDisposing)
            {
                Cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
