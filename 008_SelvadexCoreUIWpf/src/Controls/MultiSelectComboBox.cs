/*
 * Implements a combo box for multiple selection whose items must be SelectableListItem wrappers;
 * the Cast and foreach calls over the items throw for any other item type. Checking items, picking
 * one in the drop-down, or using the select-all and unselect-all buttons changes the checked set.
 * UpdateSelectionContent then either shows a summary in the template's text block or shows the
 * normal selection content, and it publishes the checked values as SelectedValues. An outside
 * write to SelectedValues goes the other way and checks the matching items. The
 * ignoreUpdateSelection and ignoreSelectedValuesChange flags stop these paths from setting each
 * other off while one of them is writing. Nothing is displayed until OnApplyTemplate has found the
 * two named display parts.
 */
using System.Windows.Data;

namespace Selvadex.Core.UI.Wpf.Controls;

using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

public class MultiSelectComboBox : ComboBox
{
    /// <summary>
    /// When SelectedValues is bound or set from outside, the items with matching values get checked
    /// and the display is refreshed. The value is not written back. The callback is skipped while
    /// UpdateSelectionContent is writing SelectedValues itself.
    /// </summary>
    public static readonly DependencyProperty SelectedValuesProperty = DependencyProperty.Register("SelectedValues", typeof (Array), typeof (MultiSelectComboBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) =>
    {
	    MultiSelectComboBox mscb = (MultiSelectComboBox)d;
	    if(!mscb.ignoreSelectedValuesChange)
	    {
		    mscb.SelectedValuesInternal = mscb.SelectedValues;
		    mscb.UpdateSelectionContent(false);
	    }
    }));

    /// <summary>
    /// With no converter, this is a composite format that gets the checked count as {0}. With a
    /// converter set, it is used as the separator between the converted values.
    /// </summary>
    public static readonly DependencyProperty MultiSelectionFormatStringProperty = DependencyProperty.Register("MultiSelectionFormatString", typeof (string), typeof (MultiSelectComboBox), new UIPropertyMetadata("{0} vybraných", (d, e) => ((MultiSelectComboBox) d).UpdateSelectionContent()));
    /// <summary>
    /// When set, each selected value is turned into display text, and the shown text lists those
    /// values instead of a count.
    /// </summary>
    public static readonly DependencyProperty MultiSelectionStringConverterProperty = DependencyProperty.Register("MultiSelectionStringConverter", typeof (IValueConverter), typeof (MultiSelectComboBox), new UIPropertyMetadata((d, e) => ((MultiSelectComboBox) d).UpdateSelectionContent()));
    private TextBlock selectionTextBlock;
    private ContentPresenter selectionContentPresenter;
    private bool ignoreUpdateSelection;
    private bool ignoreSelectedValuesChange;

    static MultiSelectComboBox()
    {
		// The default style key points at this type, so the control gets its own theme template
		// instead of the plain ComboBox one.
		DefaultStyleKeyProperty.OverrideMetadata(typeof (MultiSelectComboBox), new FrameworkPropertyMetadata(typeof (MultiSelectComboBox)));
	}

    public MultiSelectComboBox()
    {
	    ShowSingleItemSelection = true;
	    AreSelectionButtonsVisible = true;
    }

    public Array SelectedValues
    {
	    get { return (Array) GetValue(SelectedValuesProperty); }
	    set { SetValue(SelectedValuesProperty, value); }
    }

    /// <summary>
    /// A property path read by reflection, including non-public members, to get each checked item's
    /// value. When it is empty, the item object itself is used.
    /// </summary>
    public string SingleSelectedValuePath { get; set; }

    public string MultiSelectionFormatString
    {
	    get { return (string) GetValue(MultiSelectionFormatStringProperty); }
	    set { SetValue(MultiSelectionFormatStringProperty, value); }
    }

    public IValueConverter MultiSelectionStringConverter
    {
	    get { return (IValueConverter) GetValue(MultiSelectionStringConverterProperty); }
	    set { SetValue(MultiSelectionStringConverterProperty, value); }
    }

    public bool ShowSingleItemSelection { get; set; }
    public bool AreSelectionButtonsVisible { get; set; }

    public override void OnApplyTemplate()
    {
	    // The buttons are looked up by template name. Click handlers are attached only when
	    // AreSelectionButtonsVisible is set; otherwise the buttons are collapsed. That property is
	    // read only here, so it has to be set before the template is applied.
	    var selectAllButton = Template.FindName("selectAllButton", this) as Button;
	    var unselectAllButton = Template.FindName("unselectAllButton", this) as Button;

	    selectionTextBlock = Template.FindName("selectionContentText", this) as TextBlock;
	    selectionContentPresenter = Template.FindName("selectionContentPresenter", this) as ContentPresenter;

	    if(AreSelectionButtonsVisible)
	    {
		    if(selectAllButton != null)
			    selectAllButton.Click += selectAllButton_Click;

		    if(unselectAllButton != null)
			    unselectAllButton.Click += unselectAllButton_Click;
	    }
	    else
	    {
		    if(selectAllButton != null)
				selectAllButton.Visibility = Visibility.Collapsed;
		    if(unselectAllButton != null)
				unselectAllButton.Visibility = Visibility.Collapsed;
	    }

	    base.OnApplyTemplate();

	    // Passing false refreshes the display without writing SelectedValues, so a value already
	    // bound before the template loaded is not overwritten.
	    UpdateSelectionContent(setSelectedValues: false);
    }

    protected int SelectedItemsCount
    {
	    // This counts every checked wrapper, including ones whose Item is null.
	    // SelectedValuesInternal skips those.
	    get { return Items.Cast<SelectableListItem>().Count(i => i.IsChecked); }
    }

    protected Array SelectedValuesInternal
    {
	    get
	    {
		    // The array type is taken from the last non-null value. Checked values 3 and 5 give an
		    // int array {3, 5}, and values that are all null give an object array.
		    ArrayList selectedItems = new ArrayList();
		    Type commonType = null;
		    foreach(SelectableListItem item in Items.OfType<SelectableListItem>())
		    {
			    if((item.Item != null) && item.IsChecked)
			    {
				    object value = GetSingleSelectedValue(item.Item);
				    selectedItems.Add(value);
					if(value != null)
						commonType = value.GetType();
			    }
		    }
		    Array selectedValues = (commonType == null) ? selectedItems.ToArray() : selectedItems.ToArray(commonType);
		    // No selection is reported as null, not as an empty array.
		    return (selectedValues.Length > 0) ? selectedValues : null;
	    }
	    set
	    {
		    try
		    {
			    // Setting IsChecked on each item raises PropertyChanged. This flag makes
			    // item_PropertyChanged ignore those events, so the display is not rebuilt once per
			    // item.
			    ignoreUpdateSelection = true;
			    ArrayList values;
			    if(value == null)
			    {
				    values = new ArrayList();
			    }
			    else
			    {
				    values = new ArrayList(value);
			    }
			    foreach(SelectableListItem item in Items.OfType<SelectableListItem>())
			    {
				    // Contains compares with Equals, so a boxed 3 in the incoming array matches an
				    // item whose value is 3.
				    item.IsChecked = values.Contains(GetSingleSelectedValue(item.Item));
			    }
		    }
		    finally
		    {
			    ignoreUpdateSelection = false;
		    }
	    }
    }

    protected override void OnSelectionChanged(SelectionChangedEventArgs e)
    {
	    // Selection changes made by this control's own code pass straight through without touching
	    // the checks.
	    if(ignoreUpdateSelection)
	    {
		    base.OnSelectionChanged(e);
		    return;
	    }

	    try
	    {
		    ignoreUpdateSelection = true;
		    // Picking an item in the drop-down makes it the only checked item, and every other
		    // check is cleared.
		    foreach(SelectableListItem item in Items.OfType<SelectableListItem>())
		    {
			    item.IsChecked = item == SelectedItem;
		    }
	    }
	    finally
	    {
		    ignoreUpdateSelection = false;
	    }

	    UpdateSelectionContent();
	    base.OnSelectionChanged(e);
    }

    protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
	    // The control subscribes to each wrapper's PropertyChanged so that toggling a checkbox
	    // refreshes the display. Removed items are unsubscribed so that they no longer reach this
	    // control.
	    if(e.OldItems != null)
	    {
		    foreach (var item in e.OldItems.Cast<SelectableListItem>())
		    {
			    item.PropertyChanged -= item_PropertyChanged;
		    }
	    }

	    if(e.NewItems != null)
	    {
		    foreach(SelectableListItem item in e.NewItems)
		    {
			    item.PropertyChanged += item_PropertyChanged;
		    }
	    }

	    base.OnItemsChanged(e);
    }

    protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
    {
	    // This does the same subscription work as OnItemsChanged for a swapped ItemsSource,
	    // unhooking the old collection's items and hooking the new one's.
	    if(oldValue != null)
	    {
		    foreach(SelectableListItem item in oldValue.Cast<SelectableListItem>())
		    {
			    item.PropertyChanged -= item_PropertyChanged;
		    }
	    }

	    if(newValue != null)
	    {
		    foreach(SelectableListItem item in newValue.Cast<SelectableListItem>())
		    {
			    item.PropertyChanged += item_PropertyChanged;
		    }
	    }

	    base.OnItemsSourceChanged(oldValue, newValue);
    }

    protected void UpdateSelectionContent(bool setSelectedValues = true)
    {
	    // The method returns early while another selection update is running, and before the
	    // template has supplied both display parts.
	    if(ignoreUpdateSelection || selectionTextBlock == null || selectionContentPresenter == null)
			return;

	    try
	    {
		    ignoreUpdateSelection = true;

		    int selectedCount = SelectedItemsCount;
		    var selectedValues = SelectedValuesInternal;

			// With more than one checked item, a count or a joined list is shown in place of the
			// normal content. With three checked and no converter, {0} in the format string
			// becomes 3.
			if(selectedCount > 1)
		    {
			    selectionTextBlock.Visibility = Visibility.Visible;

			    if(MultiSelectionStringConverter == null)
				    selectionTextBlock.Text = string.Format(MultiSelectionFormatString, SelectedItemsCount);
			    else
				    selectionTextBlock.Text = string.Join(MultiSelectionFormatString,
					    selectedValues.Cast<object>().Select(o => MultiSelectionStringConverter.Convert(o, typeof (string), null, CultureInfo.CurrentCulture).ToString()));

			    selectionContentPresenter.Visibility = Visibility.Collapsed;
		    }
			else
		    {
				if(selectedCount == 1)
				{
					// With exactly one checked item, SelectedValue is set to that checked wrapper,
					// and with none it is cleared, so the standard content presenter reflects the
					// check state.
					SelectedValue = Items.Cast<SelectableListItem>().FirstOrDefault(i => i.IsChecked);
				}
			    else
			    {
				    SelectedValue = null;
			    }

				// When single items should not use the normal presenter, the text block shows the
				// count, the joined converted values, or nothing.
				if(!ShowSingleItemSelection)
				{
					if(MultiSelectionStringConverter == null)
					{
						selectionTextBlock.Text = string.Format(MultiSelectionFormatString, SelectedItemsCount);
					}
					else
						if(selectedValues == null)
						{
							selectionTextBlock.Text = null;
						}
						else
					{
						selectionTextBlock.Text = string.Join(MultiSelectionFormatString,
						                                      selectedValues.Cast<object>().Select(
							                                      o => MultiSelectionStringConverter.Convert(o, typeof (string), null, CultureInfo.CurrentCulture).ToString()));
					}
					selectionTextBlock.Visibility = Visibility.Visible;
					selectionContentPresenter.Visibility = Visibility.Collapsed;
				}
				else
				{
					selectionTextBlock.Visibility = Visibility.Collapsed;
					selectionContentPresenter.Visibility = Visibility.Visible;
				}
		    }

		    try
		    {
			    // The SelectedValues callback is muted here, so publishing the values does not
			    // feed back into checking items.
			    ignoreSelectedValuesChange = true;
				if(setSelectedValues)
					SelectedValues = selectedValues;
		    }
		    finally
		    {
				ignoreSelectedValuesChange = false;
		    }
	    }
	    finally
	    {
		    ignoreUpdateSelection = false;
	    }
    }

    protected object GetSingleSelectedValue(object selectedItem)
    {
	    // String items are returned as they are, even when a value path is set.
	    if(string.IsNullOrEmpty(SingleSelectedValuePath) || (selectedItem is string))
		    return selectedItem;

	    return Core.Utils.PropertyUtils.GetPropertyValue(selectedItem, SingleSelectedValuePath, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
    }

    private void selectAllButton_Click(object sender, RoutedEventArgs e)
    {
	    using(new Core.UI.Controls.Wpf.CursorScope())
	    {
		    try
		    {
			    ignoreUpdateSelection = true;

			    int count = 0;
			    SelectableListItem lastItem = null;
				// SelectedItem is cleared while ignoreUpdateSelection is set, so
				// OnSelectionChanged passes through and does not uncheck the items.
				SelectedItem = null;
			    foreach(var item in Items.OfType<SelectableListItem>())
			    {
				    item.IsChecked = true;
				    lastItem = item;
				    count++;
			    }

			    // When the list holds exactly one item, that wrapper is also made the
			    // SelectedValue, as UpdateSelectionContent does for a single check.
			    if(count == 1)
				    SelectedValue = lastItem;
		    }
		    finally
		    {
			    ignoreUpdateSelection = false;
		    }
	    }
		// Because all the items were changed with events muted, the display and SelectedValues are
		// refreshed once, after the whole batch.
		UpdateSelectionContent();
    }

    private void unselectAllButton_Click(object sender, RoutedEventArgs e)
    {
	    using(new Core.UI.Controls.Wpf.CursorScope())
	    {
		    try
		    {
			    ignoreUpdateSelection = true;

			    foreach(var item in Items.OfType<SelectableListItem>())
			    {
				    item.IsChecked = false;
			    }
			    // Clearing SelectedItem while muted keeps the standard selection from showing a
			    // single item after everything is unchecked.
			    SelectedItem = null;
		    }
		    finally
		    {
			    ignoreUpdateSelection = false;
		    }
	    }
		UpdateSelectionContent();
    }

    private void item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
	    if(ignoreUpdateSelection || selectionTextBlock == null || selectionContentPresenter == null)
			return;

	    // Only IsChecked changes affect the display, and a change to Item is ignored.
	    if(e.PropertyName == "IsChecked")
		    UpdateSelectionContent();
    }
}
