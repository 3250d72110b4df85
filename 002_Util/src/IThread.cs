/*
 * Declares a single parameterless Run method for implementers to supply their work.
 */
namespace Util
{
    public interface IThread
    {
        void Run();
    }
}
