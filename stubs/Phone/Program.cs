// Stand-in for the phone: starts the app and hands it the input read from the console.
using System;
using System.Globalization;
using Microsoft.Devices.Sensors;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Phone
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // Accelerometer.IsSupported is settable here so a run can act as a phone without the
            // sensor; on the phone it is read-only.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            if (Array.IndexOf(args, "--no-accelerometer") >= 0)
                Accelerometer.IsSupported = false;
            Epic_Sax_Guy.App app = new Epic_Sax_Guy.App();
            app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            PhoneApplicationPage page = (PhoneApplicationPage)app.RootFrame.Content;

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (line.Trim() == "tap")
                    page.Content.RaiseTap();
                else if (words.Length == 4 && words[0] == "accel" && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y) && float.TryParse(words[3], out float z))
                    Accelerometer.RaiseReading(x, y, z);
                else if (words.Length == 2 && words[0] == "button" && int.TryParse(words[1], out int button) && button >= 0 && button < page.ApplicationBar.Buttons.Count)
                    ((ApplicationBarIconButton)page.ApplicationBar.Buttons[button]).RaiseClick();
                else
                    Console.WriteLine("tap | accel X Y Z | button N");
            }
        }
    }
}
