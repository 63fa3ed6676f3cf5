// Stand-in for the phone's own assemblies, its accelerometer and the SOMAWP7 ad banner.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Xna.Framework;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : UIElement
    {
        public UIElement Content { get; set; }
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        // Opens the page of that XAML's x:Class from the application's assembly.
        public void Navigate(Uri source)
        {
            // Unlike the phone, where navigation finishes later, the page is built and Navigated
            // is raised before this returns, and NavigationFailed is never raised.
            Assembly assembly = Application.Current.GetType().Assembly;
            string page = (string)Application.ReadXaml(assembly, source.OriginalString.TrimStart('/')).Attribute(Application.Xaml + "Class");
            Content = (UIElement)Activator.CreateInstance(assembly.GetType(page));
            Navigated?.Invoke(this, new NavigationEventArgs());
        }
    }

    public class PhoneApplicationPage : UIElement
    {
        public UIElement Content { get; set; }
        public Microsoft.Phone.Shell.ApplicationBar ApplicationBar { get; set; }
    }
}

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ClosingEventArgs> Closing;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
    }

    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs { }
    public class ClosingEventArgs : EventArgs { }
    public class ActivatedEventArgs : EventArgs { }
    public class DeactivatedEventArgs : EventArgs { }

    public class ApplicationBar
    {
        public List<object> Buttons { get; } = new List<object>();
    }

    public class ApplicationBarIconButton
    {
        private Uri iconUri;
        public string Text { get; set; }

        public Uri IconUri
        {
            get { return iconUri; }
            set
            {
                if (value != iconUri)
                    Console.WriteLine("App bar icon: " + value);
                iconUri = value;
            }
        }

        public event EventHandler Click;

        public void RaiseClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Microsoft.Phone.Tasks
{
    public class ShareLinkTask
    {
        public string Title { get; set; }
        public Uri LinkUri { get; set; }
        public string Message { get; set; }

        public void Show()
        {
            Console.WriteLine("Share: " + Title + " | " + LinkUri + " | " + Message);
        }
    }
}

namespace Microsoft.Devices.Sensors
{
    public class Accelerometer
    {
        private static readonly List<Accelerometer> started = new List<Accelerometer>();

        /// <summary>
        /// Settable here so a run can act as a phone without the sensor; on the phone this property
        /// is read-only.
        /// </summary>
        public static bool IsSupported { get; set; } = true;
        public TimeSpan TimeBetweenUpdates { get; set; }
        public event EventHandler<SensorReadingEventArgs<AccelerometerReading>> CurrentValueChanged;

        public void Start()
        {
            // Start never fails and TimeBetweenUpdates is ignored; readings arrive only through
            // RaiseReading.
            started.Add(this);
        }

        // Input point: one reading in g, handed to every started accelerometer.
        public static void RaiseReading(float x, float y, float z)
        {
            AccelerometerReading reading = new AccelerometerReading { Acceleration = new Vector3(x, y, z) };
            foreach (Accelerometer accelerometer in started)
                accelerometer.CurrentValueChanged?.Invoke(accelerometer, new SensorReadingEventArgs<AccelerometerReading> { SensorReading = reading });
        }
    }

    public struct AccelerometerReading
    {
        public Vector3 Acceleration { get; set; }
    }

    public class SensorReadingEventArgs<T> : EventArgs
    {
        public T SensorReading { get; set; }
    }

    public class AccelerometerFailedException : Exception { }
}

namespace SOMAWP7
{
    public class SomaAdViewer : UIElement
    {
        public int Pub { get; set; }
        public int Adspace { get; set; }

        public void StartAds()
        {
            Console.WriteLine("Ad banner: pub " + Pub + ", adspace " + Adspace);
        }
    }
}
