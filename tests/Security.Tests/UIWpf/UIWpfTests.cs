/*
 * Sets IsChecked and then Item on a selectable list item, and checks that each change raises a
 * PropertyChanged notification and that both new values are stored.
 */
using System.Collections.Generic;
using Selvadex.Core.UI.Wpf.Controls;
using Xunit;

namespace Security.Tests.UIWpf
{
    public class UIWpfTests
    {
        [Fact]
        public void SelectableListItem_RaisesPropertyChangedForItemAndIsChecked()
        {
            var listItem = new SelectableListItem("A", false);
            var raised = new List<string>();
            listItem.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            listItem.IsChecked = true;
            listItem.Item = "B";

            // The names must appear once each, in the order the properties were assigned.
            Assert.Equal(new[] { "IsChecked", "Item" }, raised);
            Assert.True(listItem.IsChecked);
            Assert.Equal("B", listItem.Item);
        }
    }
}
