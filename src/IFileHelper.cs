/*
 * Declares a contract that maps a file name to a local path.
 */
namespace IconMobileApp
{
    public interface IFileHelper
    {
        string GetLocalFilePath(string filename);
    }
}
