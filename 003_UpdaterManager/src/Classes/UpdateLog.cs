/*
 * Holds the latest update log as an XElement; Parse replaces it only with well-formed text and
 * otherwise keeps the previous one.
 */
using Updater.Manager.Interfaces;
using System.Xml.Linq;
namespace Updater.Manager.Classes {
    public class UpdateLog : IUpdateLog {
        private XElement xml;
        public XElement Xml { get { return xml; } }
        public void Parse(string xmlText) {
            if (XmlWellFormedChecker.IsWellFormed(xmlText))
                xml = XElement.Parse(xmlText);
        }
    }
}
