/*
 * Contract for running a query and passing its reader to a callback, once per row.
 */
using System;
using System.Data.Common;

namespace Updater.Data
{
    public interface IDataProvider
    {
        void GetData(string query, ProviderInfo provider, Action<DbDataReader> readerCallback);
    }
}
