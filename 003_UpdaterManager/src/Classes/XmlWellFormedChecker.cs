/*
 * Reports whether a string is well-formed XML, reading it as a file path when such a file exists
 * and as XML text otherwise.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;
using System.Xml;
namespace Updater.Manager.Classes {
    public static class XmlWellFormedChecker {
        /// <summary>
        /// Every exception, from opening the reader or from any Read, is collected instead of
        /// thrown, and one or more makes the result false; null input throws inside the try and so
        /// returns false.
        /// </summary>
        public static bool IsWellFormed(string xml) {
            var exceptions = new ArrayList();
            XmlReaderSettings settings = GetSettings();
            try {
                using (XmlReader xr = File.Exists(xml) ?
                    GetXmlFileReader(xml, settings) : GetXmlTextReader(xml, settings)) {
                    while (true) {
                        try {
                            // A Read that throws is recorded and does not end the loop; only Read
                            // returning false does.
                            if (!xr.Read()) break;
                        }
                        catch (Exception ex) { exceptions.Add(ex.Message); }
                    }
                    xr.Close();
                }
            }
            catch (Exception ex) { exceptions.Add(ex.Message); }
            return exceptions.Count == 0;
        }
        private static XmlReader GetXmlFileReader(string path, XmlReaderSettings settings) {
            return XmlReader.Create(new StreamReader(path), settings);
        }
        private static XmlReader GetXmlTextReader(string xmlText, XmlReaderSettings settings) {
            Byte[] bytes = Encoding.ASCII.GetBytes(xmlText);
            var mstream = new MemoryStream(bytes);
            return XmlReader.Create(mstream);
        }
        /// <summary>
        /// Document conformance and character checking require a single root element and legal XML
        /// characters; no schema validation is done.
        /// </summary>
        private static XmlReaderSettings GetSettings() {
            var settings = new XmlReaderSettings {
                CheckCharacters = true,
                CloseInput = true,
                ValidationType = ValidationType.None,
                ConformanceLevel = ConformanceLevel.Document
            };
            return settings;
        }
    }
}
