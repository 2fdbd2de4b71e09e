/*
 * Declares a single operation that deletes the file named by its source string.
 */
namespace FenneMex.Interfaces
{
    public interface IFileManager
    {
        void DeleteFile(string source);
    }
}
