/*
 * Synchronizes a view value and a model value across a request. After posted data is loaded, the
 * view value is copied into the model; at PreRender the model value is copied back to the view.
 * Event handlers that run in between therefore see and change the model.
 */
using System;
using System.Web.UI;
using Selvadex.Core.UI.Mvvm.Web.Controls;

namespace Selvadex.Core.UI.Mvvm.Web.Binding
{
    public class PropertyBinding<T> : Binding
    {
        private readonly DependencyProperty<T> modelProperty;
        private readonly DependencyProperty<T> viewProperty;

        protected internal PropertyBinding(PageView pageView, DependencyProperty<T> viewProperty, DependencyProperty<T> modelProperty) : base(pageView)
        {
            this.viewProperty = viewProperty;
            this.modelProperty = modelProperty;
            // vyhnuti se kopirovani dat => pouze z gui do modelu, pokud zde zustava jen model viditelna ("treebinding")
            pageView.PostDataLoad += control_PostDataLoad;
            pageView.PreRender += control_PreRender;
        }

        /// <summary>
        /// A control that is not yet on a PageView at construction never copies into the model; it
        /// is only refreshed from the model.
        /// </summary>
        protected internal PropertyBinding(Control control, DependencyProperty<T> viewProperty, DependencyProperty<T> modelProperty) : base(control)
        {
            this.viewProperty = viewProperty;
            this.modelProperty = modelProperty;
            // vyhnuti se kopirovani dat => pouze z gui do modelu, pokud zde zustava jen model viditelna ("treebinding")
            if (control.Page is PageView) {
                ((PageView)control.Page).PostDataLoad += control_PostDataLoad;
            }
            control.PreRender += control_PreRender;
        }

        protected void control_PostDataLoad(object sender, EventArgs e)
        {
            // Control.Visible is false when any parent is hidden, so hidden parts of the page
            // neither overwrite the model nor get refreshed from it.
            if (control.Visible && !modelProperty.IsReadOnly) {
                modelProperty.Value = viewProperty.Value;
            }
        }

        private void control_PreRender(object sender, EventArgs e)
        {
            if (control.Visible && !viewProperty.IsReadOnly) {
                viewProperty.Value = modelProperty.Value;
            }
        }
    }
}
