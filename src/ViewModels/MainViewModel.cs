/*
 * Loads the tree's top-level categories. The constructor fires one asynchronous request, and the
 * completion handler appends the decoded categories to a collection exposed through Categories.
 * That collection exists from construction and stays empty until the response arrives.
 */
using System;
using System.Net;
using System.Windows;

using Telerik.Windows.Data;

namespace TreeViewAndJSON.ViewModels
{
public class MainViewModel
    {
        /// <summary>
        /// Readonly, so bindings to Categories always see the same instance, which is filled in
        /// place.
        /// </summary>
        private readonly RadObservableCollection<CategoryViewModel> categories;
        
        public MainViewModel()
        {
            this.categories = new RadObservableCollection<CategoryViewModel>();

            WebClient webClient = new WebClient();
            webClient.OpenReadCompleted += this.BaseCategoryReadCompleted;
            webClient.OpenReadAsync(new Uri(string.Format("{0}?QType=AllBaseCats", Helpers.UrlHelper.QueryUrl)));
        }

        private void BaseCategoryReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            if (e.Error != null || e.Cancelled)
            {
                MessageBox.Show("Error Getting Category Children");
                // On failure the tree keeps an empty root list and no retry is made.
                return;
            }
            var baseCategories = ViewModelBase.DeserializeJson<CategoryViewModel>(e.Result);
            // AddRange appends to the existing collection rather than replacing it.
            this.categories.AddRange(baseCategories);
            
        }

        public RadObservableCollection<CategoryViewModel> Categories
        {
            get { return this.categories; }
        }
    }
}
