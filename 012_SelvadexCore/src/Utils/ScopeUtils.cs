/*
 * Creates a scope with its parameterless constructor, passes it to func, and disposes it after the
 * result is computed, even when func throws.
 */
using System;

namespace Selvadex.Core.Utils
{
    public static class ScopeUtils
    {
        public static TResult UsingScope<TScope, TResult>(Func<TScope, TResult> func) where TScope : IDisposable, new()
        {
            using (var scope = new TScope())
            {
                return func(scope);
            }
        }
    }
}
