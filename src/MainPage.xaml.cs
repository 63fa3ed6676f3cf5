/*
 * Plays a looping saxophone sound while the phone is being shaken and pauses it when the
 * accelerometer shows the phone held still. Readings arrive every 100 ms; each is compared with
 * the previous one, and play or pause is queued to the UI thread through the Dispatcher. Nothing
 * sounds until a tap on the page sets started. After that, the autoplay button keeps the loop
 * playing whatever the motion. App bar buttons also share a link and show an info box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Devices.Sensors;
using System.Windows.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;

namespace Epic_Sax_Guy
{
    public partial class MainPage : PhoneApplicationPage
    {
        private ApplicationBarIconButton bAutoPlay;

        private Uri icoPlay;
        private Uri icoPause;

        Accelerometer accelSensor;

        /// <summary>
        /// Previous reading. Its default zero vector is never used in a decision, because init is
        /// still false when the first reading arrives.
        /// </summary>
        Vector3 lastOrientation;
        /// <summary>
        /// Thresholds for the change between two readings, per axis and summed. For example,
        /// changes of 0.05 on every axis pass no single axis but sum to 0.15 &gt; 0.14, so the loop
        /// plays.
        /// </summary>
        double treshold = 0.06;
        double totaltreshold = 0.14;
        bool init = false;
        /// <summary>
        /// Set by a still reading and cleared by a moving one. A pause needs two still readings in
        /// a row, so a single quiet sample does not cut the sound.
        /// </summary>
        bool failedTwice = false;
        bool autoplaying = false;
        bool started = false;
        // Constructor
        public MainPage()
        {
            InitializeComponent();

            media.Source = new Uri("Resources/sax_loop.wav", UriKind.Relative);
            media.Position = TimeSpan.FromMilliseconds(0);

            ib_bg.Opacity = 0.30f;

            // Assumes the first app bar button is the autoplay toggle; its icon is swapped between
            // these two URIs.
            bAutoPlay = (ApplicationBarIconButton)ApplicationBar.Buttons[0];
            icoPlay = new Uri("img/autoplay.png", UriKind.Relative);
            icoPause = new Uri("img/pause.png", UriKind.Relative);

            //accelerometer support
            if (Accelerometer.IsSupported)
            {
                accelSensor = new Microsoft.Devices.Sensors.Accelerometer();
                // The thresholds apply to the change over this 100 ms interval.
                accelSensor.TimeBetweenUpdates = TimeSpan.FromMilliseconds(100);
                accelSensor.CurrentValueChanged += new EventHandler<SensorReadingEventArgs<AccelerometerReading>>(accelSensor_CurrentValueChanged);
                // If Start throws, the message is shown but no readings arrive, so the loop never
                // plays, not even on autoplay.
                try
                {
                    accelSensor.Start();
                }
                catch (AccelerometerFailedException e)
                {
                    MessageBox.Show(e.Message);                   
                }
                catch (UnauthorizedAccessException e)
                {
                    MessageBox.Show(e.Message);
                }
            }
            else
            {
                MessageBox.Show("Accelerometer not supported. This application requires an accelerometer to operate!");
            }

            somaAdViewer.Pub = 0;
            somaAdViewer.Adspace = 0;

            somaAdViewer.StartAds();
        }

        private void accelSensor_CurrentValueChanged(object sender, SensorReadingEventArgs<AccelerometerReading> e)
        {        
            // Adding 1 to every axis cancels out in the differences below, so it has no effect on
            // the results.
            Vector3 orientation = new Vector3(e.SensorReading.Acceleration.X + 1, e.SensorReading.Acceleration.Y + 1, e.SensorReading.Acceleration.Z + 1);
            
            double accelX = Math.Abs(orientation.X - lastOrientation.X);
            double accelY = Math.Abs(orientation.Y - lastOrientation.Y);
            double accelZ = Math.Abs(orientation.Z - lastOrientation.Z);


            double accel = accelX+accelY+accelZ;

            // The first reading, and every reading before the tap, only update lastOrientation.
            if (init && started)
            {
                if (accelX > treshold || accelY > treshold || accelZ > treshold || accel > totaltreshold || autoplaying)
                {
                    // The sensor event is not raised on the UI thread, so the media element and
                    // failedTwice are touched only inside queued Dispatcher calls, which run in
                    // order.
                    Dispatcher.BeginInvoke(() =>
                    {
                        failedTwice = false;
                        media.Play();
                    });
                }
                else
                {
                    Dispatcher.BeginInvoke(() =>
                    {
                        if (failedTwice)
                        {
                            media.Pause();
                        }
                        failedTwice = true;
                    });
                }
            }
            lastOrientation = orientation;
            
            init = true;
        }

        private void LayoutRoot_Tap(object sender, GestureEventArgs e)
        {
            ClearWhenStarted();
        }

        /// <summary>
        /// One-way: nothing sets started back to false.
        /// </summary>
        private void ClearWhenStarted()
        {
            ib_bg.Opacity = 1f;
            tb_warrning.Visibility = Visibility.Collapsed;
            started = true;
        }

        private void ApplicationBarIconButton_Click(object sender, EventArgs e)
        {
            ShareLinkTask linkTask = new ShareLinkTask();

            linkTask.Title = "Epic Sax Guy";
            linkTask.LinkUri = new Uri("http://windowsphone.com/s?appid=00000000-0000-0000-0000-000000000000");
            linkTask.Message = "Play the saxophone like Epic Sax Guy! Download the app for Windows Phone 7 now!";

            linkTask.Show();
        }

        private void ApplicationBarIconButton_Click_1(object sender, EventArgs e)
        {
            MessageBox.Show("Epic Sax Guy\n v. 1.2\nAuthor: Jan Nowak\n\nContact me:\nEmail: contact@mail.example");
        }

        private void ApplicationBarIconButton_Click_2(object sender, EventArgs e)
        {
            // Before the first tap the toggle is ignored, and its icon stays unchanged.
            if (started)
            {
                if (!autoplaying)
                {
                    bAutoPlay.IconUri = icoPause;
                    autoplaying = true;
                }
                else
                {
                    bAutoPlay.IconUri = icoPlay;
                    autoplaying = false;
                }
            }
        }
    }
}
