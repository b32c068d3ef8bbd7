// Stand-in for Telerik's RadObservableCollection<T> (Telerik RadControls for Silverlight), which no
// registry serves: an ObservableCollection<T> with the one member that the view models call.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Telerik.Windows.Data
{
    public class RadObservableCollection<T> : ObservableCollection<T>
    {
        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                this.Add(item);
            }
        }
    }
}
