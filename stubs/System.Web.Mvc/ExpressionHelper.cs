// Stand-in for ExpressionHelper.GetExpressionText of ASP.NET MVC (System.Web.Mvc), whose package no
// registry here serves. Only the member-path part its callers in Selvadex.Core.UI use: x => x.A.B gives "A.B".
using System.Collections.Generic;
using System.Linq.Expressions;

namespace System.Web.Mvc
{
    internal static class ExpressionHelper
    {
        public static string GetExpressionText(LambdaExpression expression)
        {
            var nameParts = new Stack<string>();
            Expression part = expression.Body;
            while (part is MemberExpression)
            {
                var memberExpression = (MemberExpression)part;
                nameParts.Push(memberExpression.Member.Name);
                part = memberExpression.Expression;
            }
            return string.Join(".", nameParts);
        }
    }
}
