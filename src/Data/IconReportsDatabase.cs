/*
 * An internal type with no state, whose constructor does nothing.
 */
using SQLite;
using IconMobileApp.Models;

namespace IconMobileApp.Data
{
    class IconReportsDatabase
    {
        public IconReportsDatabase()
        {
        }
    }
}
