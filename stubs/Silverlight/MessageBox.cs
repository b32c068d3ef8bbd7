// Stand-in for the Silverlight plug-in's message box (System.Windows.MessageBox), which runs on no
// Linux host: it writes the message to the console.
using System;

namespace System.Windows
{
    public static class MessageBox
    {
        public static void Show(string messageText)
        {
            Console.WriteLine(messageText);
        }
    }
}
