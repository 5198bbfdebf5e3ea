/*
 * A test home that adds an info string and restoring a named backup.
 */
namespace NORROTO.Kernel
{
    public interface ITestHome: IStatefullTetstHome
    {
        string GetInfo();
        void RestoreBackup(string name);
    }
}
