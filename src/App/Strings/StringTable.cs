using Utilities;

namespace App.Strings
{
    /// <summary>
    /// The program's hidden text table. The table itself is not shipped, so LoadTable loads
    /// nothing and a text comes back as its id in square brackets.
    /// </summary>
    public static class StringTable
    {
        public static void LoadTable()
        {
        }

        public static string Lookup(int id)
        {
            return ResourceStrings.GetString(id);
        }
    }
}
