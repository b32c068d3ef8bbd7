using Telerik.Windows.Data;
using System.Runtime.Serialization.Json;
using System.IO;


namespace TreeViewAndJSON.ViewModels
{
    public class ViewModelBase
    {

        /// <summary>
        /// Returns null if the JSON does not deserialize to a collection of T. The stream is disposed.
        /// </summary>
        public static RadObservableCollection<T> DeserializeJson<T>(Stream stream)
        {
            using (stream)
            {
                var ser = new DataContractJsonSerializer(typeof(RadObservableCollection<T>));
                return ser.ReadObject(stream) as RadObservableCollection<T>;
            }
        }
    }
}
