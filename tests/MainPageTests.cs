using System;
using System.IO;
using Microsoft.Devices.Sensors;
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
            Console.SetOut(output);
            Accelerometer.IsSupported = accelerometer;
            app = new App();
            app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            page = (MainPage)app.RootFrame.Content;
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
    }
}
