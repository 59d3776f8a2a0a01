/*
 * Parses log text into XML and exposes the result.
 */
using System.Xml.Linq;

namespace Updater.Manager.Interfaces
{
    public interface IUpdateLog
    {
        XElement Xml { get; }

        void Parse(string xmlText);
    }
}
