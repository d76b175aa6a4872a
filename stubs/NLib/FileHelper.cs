// Stand-in for the maker's NLib: FileHelper, paths as Resources takes them.
namespace NLib
{
    public static class FileHelper
    {
        public static string combine(string path1, string path2)
        {
            return path1.TrimEnd('/') + "/" + path2.TrimStart('/');
        }
    }
}
