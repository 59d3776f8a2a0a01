/*
 * Runs one query against a Firebird database and passes each result row to the callback. The
 * provider's DataPath is used as the connection string. The connection, command and reader are all
 * disposed before the method returns, so the callback must read the current row during the call
 * and must not keep the reader.
 */
using System;
using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;

namespace Updater.Data.Firebird
{
    /// <summary>
    /// Reads from a Firebird server; ProviderInfo.DataPath holds the connection string.
    /// </summary>
    public class FirebirdDataProvider : IDataProvider
    {
        public void GetData(string query, ProviderInfo provider, Action<DbDataReader> readerCallback)
        {
            using (FbConnection connection = new FbConnection(provider.DataPath))
            {
                connection.Open();

                using (FbCommand command = new FbCommand(query, connection))
                using (FbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        readerCallback(reader);
                    }
                }
            }
        }
    }
}
