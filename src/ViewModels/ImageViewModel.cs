/*
 * Holds one image leaf of the tree: an ID and a name set from JSON, plus an icon address built
 * from the ID.
 */
using System.Windows;

using Telerik.Windows.Data;

namespace TreeViewAndJSON.ViewModels
{
    public class ImageViewModel : ViewModelBase
    {

        /// <summary>
        /// Computed on each read; for IDImage 42 it is BaseUrl followed by
        /// /Images/image.php?IDImage=42.
        /// </summary>
        public string IconPath
        {
            get { return string.Format("{0}/Images/image.php?IDImage={1}", Helpers.UrlHelper.BaseUrl, this.IDImage); }
        }

        private int _IDImage;
        public int IDImage
        {
            get { return this._IDImage; }
            set { this._IDImage = value; }
        }

        private string _Name;
        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }
    }
}
