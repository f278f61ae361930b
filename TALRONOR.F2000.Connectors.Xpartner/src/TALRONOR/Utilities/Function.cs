/*
 * Generic delegate taking arguments of types T1 and T2 and returning TResult.
 */
namespace TALRONOR.Utilities
{
    public delegate TResult Function<T1, T2, TResult>(T1 arg1, T2 arg2);
}
