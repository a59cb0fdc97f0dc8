/*
 * Keeps session scans in SQLite: the constructor opens the file and ensures the table exists, then
 * callers insert scans or read them all back.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using SQLite;
using IconMobileApp.Models;

namespace IconMobileApp.Data
{
    public class IconDatabase
    {
        readonly SQLiteAsyncConnection database;

        public IconDatabase(string dbPath)
        {
            database = new SQLiteAsyncConnection(dbPath, true);
            // Blocks until the table exists, so later inserts and reads find it.
            database.CreateTableAsync<SessionScan>().Wait();
        }

        public Task<int> SaveSessionScanAsync(SessionScan item)
        {
            return database.InsertAsync(item);
        }

        public Task<List<SessionScan>> GetSessionScansAsync()
        {
            return database.Table<SessionScan>().ToListAsync();
        }
    }
}
