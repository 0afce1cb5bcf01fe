/*
 * Log verbosity levels in rising order, from None (0) to Debug (4).
 */
namespace UtilityLib
{
    public enum LogLevel { None, Error, Warning, Info, Debug }
}
