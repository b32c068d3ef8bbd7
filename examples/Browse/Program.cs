// Does the Silverlight host's and the tree's part for the view models: creates a MainViewModel as
// MainPage does, prints each node as it arrives, and expands each category whose IDCategory is typed.
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;

using TreeViewAndJSON.ViewModels;

namespace Browse
{
    public static class Program
    {
        private static readonly ConcurrentDictionary<int, CategoryViewModel> shown = new ConcurrentDictionary<int, CategoryViewModel>();

        public static void Main()
        {
            var main = new MainViewModel();
            Show(main.Categories, 0);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                int id;
                CategoryViewModel category;
                if (int.TryParse(line, out id) && shown.TryGetValue(id, out category))
                {
                    category.LoadImages();
                }
                else
                {
                    Console.WriteLine("No category {0} is shown", line);
                }
            }
        }

        /// <summary>
        /// Prints each node that arrives in the collection, indented by its depth in the tree.
        /// </summary>
        private static void Show(INotifyCollectionChanged nodes, int depth)
        {
            string indent = new string(' ', depth * 2);
            nodes.CollectionChanged += (sender, e) =>
            {
                foreach (ViewModelBase node in e.NewItems)
                {
                    var category = node as CategoryViewModel;
                    if (category != null)
                    {
                        Console.WriteLine("{0}{1} {2}", indent, category.IDCategory, category.CatName);
                        shown[category.IDCategory] = category;
                        Show(category.Children, depth + 1);
                    }
                    else
                    {
                        var image = (ImageViewModel)node;
                        Console.WriteLine("{0}{1} {2}", indent, image.Name, image.IconPath);
                    }
                }
            };
        }
    }
}
