/*
 * Async scope that carries an HttpContext into code where HttpContext.Current is not set, such as
 * thread-pool tasks. GetHttpContext prefers the current scope's context and falls back to
 * HttpContext.Current.
 */
using System;
using System.Threading.Tasks;
using System.Web;
using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.Web
{
    public class HttpContextScope : AsyncScope<HttpContextScope>
    {
        private HttpContext httpContext;

        public HttpContextScope(HttpContext httpContext)
        {
            this.HttpContext = httpContext;
            InitializeScope();
        }

        public HttpContext HttpContext
        {
            get { return httpContext; }
            [Assert]
            set { httpContext = value; }
        }

        public static HttpContext GetHttpContext()
        {
            return Current?.HttpContext ?? HttpContext.Current;
        }

        public static Task RunWithHttpContext(Action action)
        {
            // The context is captured on the calling thread before Task.Run, because the pool
            // thread may not see the request's context.
            var httpContext = GetHttpContext();
            return Task.Run(() =>
            {
                // When no context was found, using receives null and the action runs without a
                // scope.
                using (httpContext != null ? new HttpContextScope(httpContext) : null)
                {
                    action();
                }
            });
        }

        public static Task<T> RunWithHttpContext<T>(Func<T> action)
        {
            var httpContext = GetHttpContext();
            return Task.Run<T>(() =>
            {
                using (httpContext != null ? new HttpContextScope(httpContext) : null)
                {
                    return action();
                }
            });
        }
    }
}
