using System.Collections.Generic;
using Renmevik.ViewModel;
using Xunit;

namespace Renmevik.Tests
{
    /// <summary>
    /// 043 (Renmevik.ViewModel). ViewModelBase and all that derives from it (XmlVersionableSettingsPersister,
    /// 047's content listers) hold WPF CommandBindingCollections and do not load under Mono; 038's
    /// catalogues build WPF RoutedCommands. What runs without PresentationCore is tested here.
    /// </summary>
    public class ViewModelTests
    {
        [Fact]
        public void ExpandableItem_WithholdsItemWhileCollapsed_AndTellsItemOnExpand()
        {
            var item = new ExpandableItem<string>();
            var raised = new List<string>();
            item.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            item.Item = "match";
            Assert.Null(item.Item);

            item.IsExpanded = true;
            Assert.Equal("match", item.Item);
            Assert.Equal(new[] { "Item", "IsExpanded", "Item" }, raised);

            item.IsExpanded = false;
            Assert.Null(item.Item);
        }
    }
}
