/*
 * SQLite row for one scanned text; the database assigns ScanID.
 */
using System;
using SQLite;

namespace IconMobileApp.Models
{
    public class SessionScan
    {
        [PrimaryKey, AutoIncrement]
        public int ScanID { get; set; }
        public String Url { get; set; }
    }
}
