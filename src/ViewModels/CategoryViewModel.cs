/*
 * Represents one category node whose Children list is filled lazily from the server. LoadImages
 * starts a request for the category's subcategories, and when that succeeds its handler starts a
 * second request for the category's images, so subcategories are added to Children before images.
 * A failed or cancelled request shows a message box and adds nothing. When the subcategory request
 * fails, no image request is made.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Windows;

using Telerik.Windows.Data;



using TreeViewAndJSON.ViewModels;
namespace TreeViewAndJSON.ViewModels
{
    public class CategoryViewModel : ViewModelBase
    {
        public CategoryViewModel()
        {
            // Created here so Children exists before any load adds to it.
            this.Children = new RadObservableCollection<ViewModelBase>();
        }
        private string _CatName;
        public string CatName
        {
            get { return this._CatName; }
            set { this._CatName = value;}
        }

        private RadObservableCollection<ViewModelBase> _Children;
        public RadObservableCollection<ViewModelBase> Children
        {
            get { return this._Children; }
            set { this._Children = value; }
        }

        private int _IDCategory;
        public int IDCategory
        {
            get { return this._IDCategory; }
            set { this._IDCategory = value; }
        }
        public void LoadImages()
        {
            WebClient webClient = new WebClient();
            webClient.OpenReadCompleted += this.CategoryReadCompleted;
            // For IDCategory 7 this appends QType=NextCatChildren&IDCat=7 to the query endpoint,
            // and CategoryReadCompleted runs when the response stream is ready.
            webClient.OpenReadAsync(new Uri(string.Format("{0}?QType=NextCatChildren&IDCat={1}", Helpers.UrlHelper.QueryUrl, this.IDCategory)));
        }

        private void CategoryReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            if (e.Error != null || e.Cancelled)
            {

                MessageBox.Show("Error Getting Category Children");
            }

            else
            {
                // The response is read as a JSON array of categories, and DeserializeJson disposes
                // the stream.
                var cvms = ViewModelBase.DeserializeJson<CategoryViewModel>(e.Result);
                Children.AddRange(cvms);
                 // Images are requested only at this point, after subcategories have been added,
                 // which fixes their order in Children.
                 WebClient webClient = new WebClient();
                 webClient.OpenReadCompleted += this.ImageReadCompleted;
                 webClient.OpenReadAsync(new Uri(string.Format("{0}?QType=NextImgChildren&IDCat={1}", Helpers.UrlHelper.QueryUrl, this.IDCategory)));

            }
        }

        private void ImageReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            if (e.Error != null || e.Cancelled)
            {

                MessageBox.Show("Error Getting Category Children");
            }

            else
            {
                // Images go into the same Children collection as subcategories because it holds
                // ViewModelBase items.
                var imgs = ViewModelBase.DeserializeJson<ImageViewModel>(e.Result);
                Children.AddRange(imgs);
                
            }
        }
    }
}
