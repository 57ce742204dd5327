/*
 * Binds a command to one item of a Menu. The item is enabled from CanExecute at PreRender, and the
 * command runs when that item is clicked.
 */
using System;
using System.Windows.Input;
using System.Web.UI.WebControls;

namespace Selvadex.Core.UI.Mvvm.Web.Binding
{
    public class MenuItemCommandBinding : CommandBinding
    {
        private readonly MenuItem menuItem;

        protected internal MenuItemCommandBinding(MenuItem menuItem, Menu menu, ICommand command) : base(menu, command)
        {
            this.menuItem = menuItem;
            menu.MenuItemClick += menu_MenuItemClick;
        }

        protected internal MenuItemCommandBinding(MenuItem menuItem, Menu menu, ICommand command, object commandParameter)
            : base(menu, command, commandParameter)
        {
            this.menuItem = menuItem;
            menu.MenuItemClick += menu_MenuItemClick;
        }

        /// <summary>
        /// Replaces the base logic, so CommandDisabledMode and CommandDisabledHandler have no
        /// effect here, and a disabled item stays visible.
        /// </summary>
        protected override void control_PreRender(object sender, EventArgs e)
        {
            menuItem.Enabled = command.CanExecute(commandParameter);
        }

        protected void menu_MenuItemClick(object sender, MenuEventArgs e)
        {
            // The menu raises MenuItemClick for every item, so a reference comparison picks out
            // this binding's item.
            if (e.Item == menuItem) {
                command.Execute(commandParameter);
            }
        }
    }
}
