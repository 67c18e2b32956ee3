/// <summary>
/// Error values become response status codes; Protocol values match the integer in the cmd header.
/// </summary>
public enum Error
{
    RuntimeException = -1,
    None = 0,
    success = 200,
    notFound = 404,
    unknown = 500,
    crypto = 800,
    nodata = 900
}

public enum Protocol
{
    Test=0
}

namespace Server.System
{
    public static class STATICS
    {
        public static readonly string SQL_URL = @"Data Source=localhost;Initial Catalog=master;Persist Security Info=True;User ID=root;Password=<password>";
        /// <summary>
        /// Requires 5 to 16 characters that are not all digits, all letters, or all other symbols.
        /// </summary>
        public static readonly string PATTERN = @"^(?![\d]+$)(?![a-zA-Z]+$)(?![^\da-zA-Z]+$).{5,16}$";
    }
}
