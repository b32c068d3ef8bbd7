using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

using TreeViewAndJSON.ViewModels;
using Xunit;

namespace TreeViewAndJSON.Tests
{
    /// <summary>
    /// Runs the view models against the server of stubs/ImageLibrary, which answers for
    /// www.imagelibrary.example once /etc/hosts points that name at 127.0.0.1.
    /// </summary>
    public class ViewModelTests
    {
        private const int WaitMilliseconds = 10000;

        static ViewModelTests()
        {
            // The static constructor starts the stub server once, before any test in this class
            // runs.
            ImageLibrary.Program.Start();
        }

        private static MainViewModel LoadMainViewModel()
        {
            var main = new MainViewModel();
            // Loading finishes after the constructor returns, so the test waits up to ten seconds
            // for both root categories.
            Assert.True(SpinWait.SpinUntil(() => main.Categories.Count == 2, WaitMilliseconds));
            return main;
        }

        [Fact]
        public void MainViewModelLoadsTheRootCategoriesInOrder()
        {
            MainViewModel main = LoadMainViewModel();
            Assert.Equal(new[] { "Animals", "Landscapes" }, main.Categories.Select(category => category.CatName));
            Assert.Equal(new[] { 1, 2 }, main.Categories.Select(category => category.IDCategory));
        }

        [Fact]
        public void LoadImagesAppendsSubcategoriesThenImages()
        {
            CategoryViewModel animals = LoadMainViewModel().Categories[0];
            animals.LoadImages();
            // Children arrive after LoadImages returns, so the test waits for the subcategory and
            // the image.
            Assert.True(SpinWait.SpinUntil(() => animals.Children.Count == 2, WaitMilliseconds));
            var birds = Assert.IsType<CategoryViewModel>(animals.Children[0]);
            Assert.Equal(3, birds.IDCategory);
            Assert.Equal("Birds", birds.CatName);
            var lion = Assert.IsType<ImageViewModel>(animals.Children[1]);
            Assert.Equal("Lion", lion.Name);
            Assert.Equal("http://www.imagelibrary.example/Images/image.php?IDImage=10", lion.IconPath);
        }

        [Fact]
        public void MainViewModelShowsTheErrorWhenTheRootRequestFails()
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // A proxy on port 0 makes every request fail to connect.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:0");
            try
            {
                MainViewModel main = null;
                Assert.Equal("Error Getting Category Children" + Environment.NewLine, Shown(() => main = new MainViewModel()));
                Assert.Empty(main.Categories);
            }
            finally
            {
                // DefaultWebProxy is process-wide, so it is restored whatever the assertions do.
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        [Fact]
        public void LoadImagesOfAnUnknownCategoryShowsTheErrorAndAddsNothing()
        {
            var unknown = new CategoryViewModel { IDCategory = 99 };
            Assert.Equal("Error Getting Category Children" + Environment.NewLine, Shown(unknown.LoadImages));
            Assert.Empty(unknown.Children);
        }

        /// <summary>
        /// Runs the action with the console captured, and returns what MessageBox showed once it shows something.
        /// </summary>
        private static string Shown(Action action)
        {
            var shown = new StringWriter();
            TextWriter console = Console.Out;
            // The message may be written from another thread, so the capturing writer is
            // synchronized.
            Console.SetOut(TextWriter.Synchronized(shown));
            try
            {
                action();
                // An empty capture after ten seconds fails the test instead of returning an empty
                // string.
                Assert.True(SpinWait.SpinUntil(() => shown.ToString().Length > 0, WaitMilliseconds));
                return shown.ToString();
            }
            finally
            {
                // Console.Out is process-wide, so it is restored even when the action or an
                // assertion throws.
                Console.SetOut(console);
            }
        }
    }
}
