/*
 * Holds the server root and query endpoint that the view models build request URIs from.
 */
namespace TreeViewAndJSON.Helpers
{
    public class UrlHelper
    {
        public const string BaseUrl = "http://www.imagelibrary.example";
        public const string QueryUrl = "http://www.imagelibrary.example/Callbacks/query.php";
    }
}
