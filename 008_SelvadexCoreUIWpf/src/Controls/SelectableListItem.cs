/*
 * Wraps any object with a checked flag for MultiSelectComboBox, which watches IsChecked changes.
 * Each setter raises PropertyChanged on every assignment, even when the new value equals the old
 * one.
 */
namespace Selvadex.Core.UI.Wpf.Controls;

using System.ComponentModel;
using ComponentModel.Attributes;

public class SelectableListItem : INotifyPropertyChanged
{
    private object item;
    private bool isChecked;

    public event PropertyChangedEventHandler PropertyChanged;

    public SelectableListItem()
    {
    }

    /// <summary>
    /// Setting through the properties raises PropertyChanged, but no handlers can be attached yet
    /// while the constructor runs.
    /// </summary>
    public SelectableListItem(object item, bool isChecked)
    {
	    this.Item = item;
	    this.IsChecked = isChecked;
    }

    [PropertyChanged]
    public object Item
    {
	    get { return item; }
	    set { item = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Item))); }
    }

    [PropertyChanged]
    public bool IsChecked
    {
	    get { return isChecked; }
	    set { isChecked = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsChecked))); }
    }
}
