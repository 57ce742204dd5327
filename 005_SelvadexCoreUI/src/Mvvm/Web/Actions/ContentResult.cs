/*
 * Writes a fixed string as the whole HTTP response for a controller action. ExecuteResult reaches
 * the HttpResponse through the controller's page context, replaces whatever was buffered with
 * Content, and ends the response. The log and assert aspect hooks wrap the body, and the static
 * constructor prepares both hooks for this method.
 */
using System;
using System.Web.UI;
using Selvadex.Core.UI.Mvvm.Web.Controls;
using Selvadex.Core.Aspects;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;
using System.Web;

namespace Selvadex.Core.UI.Mvvm.Web.Actions
{
    public class ContentResult : ActionResult
    {
        public string Content { get; set; }
        public string ContentType { get; set; }
        public System.Text.Encoding ContentEncoding { get; set; }

        [AssertAttribute, LogAttribute]
        public override void ExecuteResult(IInputController inputController)
        {
            MethodExecutionEventArgs eventArgs = new MethodExecutionEventArgs(this, new object[] { inputController }, null);
            WovenAspects.LogAttribute_128.OnEnter(eventArgs);
            WovenAspects.AssertAttribute_127.OnEnter(eventArgs);
            // The cast requires the input controller to be an IPageController; any other
            // implementation throws InvalidCastException here.
            var context = ((IPageController)inputController).Context;
            HttpResponse response = context.HttpContext.Response;
            // Clear drops output already buffered, so Content is the only body sent. An empty or
            // null ContentType and a null ContentEncoding keep the response's current settings.
            response.Clear();
            if (!String.IsNullOrEmpty(ContentType))
                response.ContentType = ContentType;
            if (ContentEncoding != null)
                response.ContentEncoding = ContentEncoding;
            response.Write(Content);
            response.End();
            eventArgs.ReturnValue = null;
            WovenAspects.LogAttribute_128.OnSuccess(eventArgs);
        }

        static ContentResult()
        {
            ((MethodLevelAspect) WovenAspects.LogAttribute_128).RuntimeInitialization(ReflectionHelper.GetMethod(typeof(ContentResult), @"ExecuteResult", @"Void ExecuteResult(Selvadex.Core.UI.Mvvm.IInputController)"));
            ((MethodLevelAspect) WovenAspects.AssertAttribute_127).RuntimeInitialization(ReflectionHelper.GetMethod(typeof(ContentResult), @"ExecuteResult", @"Void ExecuteResult(Selvadex.Core.UI.Mvvm.IInputController)"));
        }
    }
}
