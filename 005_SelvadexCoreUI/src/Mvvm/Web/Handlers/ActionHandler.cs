/*
 * Handles requests whose path ends in .action. The path names a controller and an action; the
 * handler finds the controller through the configured factory, initializes it with the request,
 * merges query string and form values into one dictionary and runs the action.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using Selvadex.Core.Aspects;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Mvvm.Web.Factories;

namespace Selvadex.Core.UI.Mvvm.Web.Handlers
{
    public class ActionHandler : IHttpHandler, IRequiresSessionState
    {
        [Log]
        public void ProcessRequest(HttpContext context)
        {
            String path = context.Request.FilePath.Replace(".action", "");
            String[] urlItems = path.Split('/');
            int len = urlItems.Length;
            // "/WorkItems/Edit.action" becomes "/WorkItems/Edit", splits into three items, gives
            // controller URL "/WorkItems.aspx" and action "Edit". A path with no slash leaves the
            // request unanswered.
            if (len >= 2)
            {
                // WorkItems/Edit
                int lastIndexOf = path.LastIndexOf('/');

                PageControllerContext pageControllerContext = new PageControllerContext(context, null);
                // Any "Controller" text is removed from the part before the action, so
                // "/WorkItemsController/Edit" also maps to "/WorkItems.aspx".
                IInputController controller = PageControllerFactory.Factory.GetPageController(String.Format("{0}.aspx", path.Remove(lastIndexOf).Replace("Controller", "")));
                ((InputController)controller).Initialize(pageControllerContext);
                IDictionary parametersCollection = new Hashtable();
                foreach (string key in context.Request.QueryString.AllKeys)
                {
                    parametersCollection.Add(key, context.Request.QueryString[key]);
                }
                foreach (string key in context.Request.Form.AllKeys)
                {
                    // Indexer assignment lets a form value overwrite a query string value with the
                    // same key.
                    parametersCollection[key] = context.Request.Form[key];
                }
                controller.ExecuteAction(urlItems[len - 1], null, parametersCollection);
            }
        }

        public bool IsReusable
        {
            get { return true; }
        }
    }
}
