using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using Microsoft.Devices.Sensors;
using Microsoft.Phone.Shell;
using Xunit;
using static System.Windows.Media.MediaElementState;

namespace Epic_Sax_Guy.Tests
{
    // One class: xunit runs none of these in parallel on the stand-in's static state.
    public class MainPageTests
    {
        private readonly StringWriter output = new StringWriter();
        private App app;
        private MainPage page;

        private void Start(bool accelerometer = true)
        {
            // Redirected before the App is built so that messages written while the app starts,
            // such as the missing-accelerometer warning, are captured.
            Console.SetOut(output);
            // The flag is static, so every start sets it; otherwise a test passing false would
            // leave it off for the tests after it.
            Accelerometer.IsSupported = accelerometer;
            app = new App();
            app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            page = (MainPage)app.RootFrame.Content;
        }

        private MediaElementState Read(float x, float y, float z)
        {
            Accelerometer.RaiseReading(x, y, z);
            return page.media.CurrentState;
        }

        private string Press(int button)
        {
            ApplicationBarIconButton pressed = (ApplicationBarIconButton)page.ApplicationBar.Buttons[button];
            pressed.RaiseClick();
            return pressed.IconUri.OriginalString;
        }

        [Fact]
        public void StartOpensMainPageQuietAndDimmed()
        {
            Start();
            Assert.Same(app.RootFrame, app.RootVisual);
            Assert.Equal("Resources/sax_loop.wav", page.media.Source.OriginalString);
            Assert.NotEqual(Playing, page.media.CurrentState);
            Assert.Equal(0.3, page.ib_bg.Opacity, 3);
        }

        [Fact]
        public void StartWithoutAccelerometerWarns()
        {
            Start(false);
            Assert.Contains("MessageBox: Accelerometer not supported.", output.ToString());
        }

        [Fact]
        public void TapBrightensBackgroundAndHidesPrompt()
        {
            Start();
            page.LayoutRoot.RaiseTap();
            Assert.Equal(1, page.ib_bg.Opacity);
            Assert.Equal(Visibility.Collapsed, page.tb_warrning.Visibility);
        }

        [Fact]
        public void ShakePlaysAfterTapAndTwoStillReadingsPause()
        {
            Start();
            Read(0, 0, 0);
            // Expected sequence: before the tap, even 0.07 on one axis leaves the sound off; after
            // it, returning to rest plays, one more still reading keeps playing, the next pauses,
            // and 0.05 on each axis plays again.
            Assert.NotEqual(Playing, Read(0.07f, 0, 0));
            page.LayoutRoot.RaiseTap();
            Assert.Equal(Playing, Read(0, 0, 0));
            Assert.Equal(Playing, Read(0, 0, 0));
            Assert.Equal(Paused, Read(0, 0, 0));
            Assert.Equal(Playing, Read(0.05f, 0.05f, 0.05f));
        }

        [Fact]
        public void AutoplayAfterTapPlaysOnStillReadings()
        {
            Start();
            Assert.Equal("img/autoplay.png", Press(0));
            page.LayoutRoot.RaiseTap();
            Read(0, 0, 0);
            Assert.Equal("img/pause.png", Press(0));
            Assert.Equal(Playing, Read(0, 0, 0));
            Assert.Equal("img/autoplay.png", Press(0));
            Read(0, 0, 0);
            Assert.Equal(Paused, Read(0, 0, 0));
        }

        [Fact]
        public void ShareShowsTitleLinkAndMessage()
        {
            Start();
            Press(1);
            Assert.Contains("Share: Epic Sax Guy | http://windowsphone.com/s?appid=00000000-0000-0000-0000-000000000000 | Play the saxophone", output.ToString());
        }

        [Fact]
        public void AboutShowsNameVersionAndContact()
        {
            Start();
            Press(2);
            Assert.Contains("MessageBox: Epic Sax Guy  v. 1.2 Author: Jan Nowak  Contact me: Email: contact@mail.example", output.ToString());
        }
    }
}
