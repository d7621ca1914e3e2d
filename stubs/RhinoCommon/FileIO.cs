// Stand-in for the Rhino host: options the host passes when it reads or writes a file.
namespace Rhino.FileIO
{
    public sealed class FileReadOptions
    {
    }

    public sealed class FileWriteOptions
    {
        public FileWriteOptions()
        {
            FileVersion = 8;
        }

        public int FileVersion { get; set; }
        public bool WriteSelectedObjectsOnly { get; set; }
    }
}
