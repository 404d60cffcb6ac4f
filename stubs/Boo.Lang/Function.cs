// Stand-in for Boo.Lang (the Boo language runtime): a function of one argument, as
// System.Func<T, TResult> is.
namespace Boo.Lang
{
    public delegate TResult Function<in T, out TResult>(T arg);
}
