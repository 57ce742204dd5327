/*
 * A toggle button paired with a ContextMenu, held in the DropDown property. Checking the button
 * opens the menu below it, and the menu's Opened and Closed events write IsChecked back so the two
 * stay in step. A DropDownGlyphAdorner paints the arrow glyph on the button, at full strength
 * while the mouse is over it or the menu is open. The button disables itself when none of the
 * menu's MenuItems is enabled, and can collapse itself as well. The togglingState flag stops
 * OnToggle and the menu handler from driving each other.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;

namespace Selvadex.Core.UI.Controls.Wpf
{
	/// <summary>
	/// DropDownButton is a ToggleButton with a contextmenu.
	/// </summary>
	public class DropDownButton : ToggleButton
	{
        /// <summary>
        /// Moves the Opened and Closed subscriptions from the old menu to the new one, so a
        /// replaced menu no longer drives this button. Both events go to value_Opened, which reads
        /// the menu's IsOpen to tell which one fired.
        /// </summary>
        public static DependencyProperty DropDownProperty = DependencyProperty.Register(
            "DropDown", typeof(ContextMenu), typeof(DropDownButton), new PropertyMetadata((d, e) =>
                                                                      {
                                                                          if (e.OldValue != null)
                                                                          {
                                                                              ((ContextMenu) e.OldValue).Opened -= ((DropDownButton) d).value_Opened;
                                                                              ((ContextMenu) e.OldValue).Closed -= ((DropDownButton) d).value_Opened;
                                                                          }

                                                                          if (e.NewValue != null)
                                                                          {
                                                                              ((ContextMenu) e.NewValue).Opened += ((DropDownButton) d).value_Opened;
                                                                              ((ContextMenu) e.NewValue).Closed += ((DropDownButton) d).value_Opened;
                                                                          }
                                                                      }));

		public ContextMenu DropDown
		{
            get { return (ContextMenu) GetValue(DropDownProperty); }
			set { SetValue(DropDownProperty, value); }
		}
        
        #region Construction a. initialization

	    public DropDownButton()
	    {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
	    }

        #endregion

        #region Properties a. fields

        /// <summary>
        /// True only while OnToggle is opening or closing the menu. It tells value_Opened to leave
        /// IsChecked alone, because the toggle already set it.
        /// </summary>
        private bool togglingState;

	    /// <summary>
	    /// Setting this re-evaluates the button at once, so the change shows without waiting for a
	    /// menu item to change.
	    /// </summary>
	    public bool HiddeWhenAllItemsDisabled
	    {
            get { return hiddeWhenAllItemsDisabled; }
            set
            {
                hiddeWhenAllItemsDisabled = value;
                UpdateButtonState();
            }
	    }

        /// <summary>
        /// The glyph adorner that EnsureAdorner created. It stays null until an adorner layer has
        /// been found for this button.
        /// </summary>
        private DropDownGlyphAdorner adorner;
        private bool hiddeWhenAllItemsDisabled;

        #endregion

        #region Override methods

        public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Widens the right padding by 20 so the content does not run under the glyph, which
			// the adorner draws starting 20 units from the right edge.
			this.Padding = new Thickness(Padding.Left, Padding.Top, Padding.Right + 20, Padding.Bottom);

			if (DropDown != null)
            {
				// Only the MenuItems present when the template is applied are watched for
				// IsEnabled changes. Items added later do not update the button state.
				foreach (MenuItem menuItem in DropDown.Items.OfType<MenuItem>())
				{
					menuItem.IsEnabledChanged += menuItem_IsEnabledChanged;
				}
                
				UpdateButtonState();
			}

            // The adorner layer can be missing this early, so creating the glyph is retried on
            // mouse enter and leave.
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
            if (layer != null)
                EnsureAdorner(layer);
		}

        /// <summary>
        /// Creates the glyph if needed, then sets whether it is drawn at full or half opacity. The
        /// layer.Update call is what makes the adorner render again with the new state.
        /// </summary>
        protected void SetAdornerActiveState(bool isActive)
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
            if (layer != null)
                EnsureAdorner(layer);

            if (adorner != null)
                adorner.IsActive = isActive;

            if (layer != null)
                layer.Update(this);
        }

		/// <summary>
		/// After the base class flips IsChecked, the menu's IsOpen follows it. When opening, the
		/// menu is first anchored below this button.
		/// </summary>
		protected override void OnToggle()
		{
            base.OnToggle();

			if (DropDown != null)
			{
                try
                {
                    // The flag is set before IsOpen changes because setting IsOpen raises Opened
                    // or Closed synchronously into value_Opened. The finally block clears it even
                    // if opening the menu throws.
                    togglingState = true;
                    
                    if (IsChecked.GetValueOrDefault())
                    {
                        DropDown.PlacementTarget = this;
                        DropDown.Placement = PlacementMode.Bottom;
                    }

                    DropDown.IsOpen = IsChecked.GetValueOrDefault();
                }
                finally
                {
                    togglingState = false;
                }
			}
		}

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            SetAdornerActiveState(true);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            SetAdornerActiveState(false);
        }

	    #endregion

	    #region Protected methods

	    /// <summary>
	    /// The descriptor handler is removed before it is added, so a second Loaded event does not
	    /// leave two subscriptions.
	    /// </summary>
	    protected virtual void OnLoaded(object sender, RoutedEventArgs e)
	    {
	        DependencyPropertyDescriptor dDescriptor = DependencyPropertyDescriptor.FromProperty(IsVisibleProperty, typeof (DropDownButton));
	        dDescriptor.RemoveValueChanged(this, dropDownButton_IsVisibleChanged);
	        dDescriptor.AddValueChanged(this, dropDownButton_IsVisibleChanged);
        }

        /// <summary>
        /// Removing the handler releases the descriptor's hold on this control after it leaves the
        /// tree.
        /// </summary>
        protected virtual void OnUnloaded(object sender, RoutedEventArgs e)
        {
            DependencyPropertyDescriptor dDescriptor = DependencyPropertyDescriptor.FromProperty(IsVisibleProperty, typeof(DropDownButton));
            dDescriptor.RemoveValueChanged(this, dropDownButton_IsVisibleChanged);
        }

	    protected void UpdateButtonState()
		{
			if (DropDown != null)
			{
				// Any returns false when the menu has no MenuItems at all, so such a button is
				// disabled too.
				IsEnabled = DropDown.Items.OfType<MenuItem>().Any(i => i.IsEnabled);
				// The button collapses only when it is disabled and HiddeWhenAllItemsDisabled is
				// true. Otherwise it stays visible, disabled or not.
				Visibility = IsEnabled || !HiddeWhenAllItemsDisabled ? Visibility.Visible : Visibility.Collapsed;
			}
		}

        /// <summary>
        /// A new adorner is added only if the layer has none of type DropDownGlyphAdorner for this
        /// element. When one already exists, the adorner field is left as it is.
        /// </summary>
        protected void EnsureAdorner(AdornerLayer layer)
        {
            Adorner[] adorners = layer.GetAdorners(this);
            if (adorners == null || !adorners.Any(a => a is DropDownGlyphAdorner))
                layer.Add(adorner = new DropDownGlyphAdorner(this));
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Handles both Opened and Closed. The glyph stays active while the menu is open or the
        /// pointer is over the button.
        /// </summary>
        private void value_Opened(object sender, RoutedEventArgs e)
		{
            var contextMenu = (ContextMenu)sender;

            SetAdornerActiveState(contextMenu.IsOpen || IsMouseOver);

			// When the menu closes by itself, for example after a click elsewhere, this unchecks
			// the button so the next click opens the menu again.
			if (!togglingState)
				IsChecked = contextMenu.IsOpen;
		}
        
		void menuItem_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			UpdateButtonState();
		}

        /// <summary>
        /// Does nothing until an adorner has been created. After that it re-adds the glyph if the
        /// current layer lacks it, and redraws it so OnRender's IsVisible check applies.
        /// </summary>
        private void dropDownButton_IsVisibleChanged(object sender, EventArgs e)
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
            if (layer != null && adorner != null)
            {
                EnsureAdorner(layer);
                layer.Update(this);
            }
        }

        #endregion
    }
}
