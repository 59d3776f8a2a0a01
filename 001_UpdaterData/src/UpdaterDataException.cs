/*
 * Exception thrown when the loaded assembly contains no IDataProvider type.
 */
using System;

namespace Updater.Data
{
    public class UpdaterDataException : Exception
    {
        public UpdaterDataException(string message) : base(message)
        { }
    }
}
