/*
 * Hosts the tree view page and binds it to a MainViewModel. It answers the tree's load-on-demand
 * requests in one of two ways: if the expanded node holds a category, that category fetches its
 * children; for any other node, loading is switched off.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Primitives;

using TreeViewAndJSON.ViewModels;

namespace TreeViewAndJSON
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
            // The view model starts fetching the root categories in its constructor, so the tree
            // fills in once that request completes.
            DataContext = new MainViewModel();
        }

        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs e)
        {
            var clickedNode = e.OriginalSource as RadTreeViewItem;
            if (clickedNode == null)
                return;

            var categoryViewModel = clickedNode.DataContext as CategoryViewModel;
            if (categoryViewModel == null)
            {                
                // Non-category items, such as images, have nothing to load, so this ends the
                // node's loading state and stops it from asking again.
                clickedNode.IsLoadingOnDemand = false;
                clickedNode.IsLoadOnDemandEnabled = false;
            }
            else
            {
                categoryViewModel.LoadImages();
            }

        }
    }
}
