/*
 * Checks that sound bytes reach the decoder unchanged, whether they come from a window's click
 * resource or from a file.
 */
using System;
using System.IO;
using System.Threading;
using FenmeZo.Utilities;
using Stubs;
using Xunit;

namespace FenmeZo.Tests
{
    public class SoundTests : BoardTest
    {
        private static void Played()
        {
            // Waits up to five seconds for playback to finish and fails if it is still in use.
            Assert.True(SpinWait.SpinUntil(() => !MP3Control.InUse(), 5000));
        }

        private static byte[] File(int size)
        {
            byte[] data = new byte[size];
            // Seeding with the size makes each size produce the same bytes, and every size gets
            // its own temp file.
            new Random(size).NextBytes(data);
            string path = Path.Combine(Path.GetTempPath(), "fenmezo" + size + ".mp3");
            System.IO.File.WriteAllBytes(path, data);
            MP3Control.SetSource(path);
            return data;
        }

        [Fact]
        public void AWindowsNoiseReachesTheDecoder()
        {
            // A key press inside a window plays the click resource.
            Run("select", "right");
            Played();
            Assert.Equal(Resources.GetBytes(Resources.BinaryResources.click), Decoder.Received);
        }

        [Fact]
        public void AFileReachesTheDecoderByteForByte()
        {
            byte[] data = File(5000);
            // Holding the decoder's data request lets the test see playback still in use before
            // releasing it.
            Decoder.DataRequest = false;
            MP3Control.Play();
            Assert.True(MP3Control.InUse());
            Decoder.DataRequest = true;
            Played();
            Assert.Equal(data, Decoder.Received);
        }

        [Fact]
        public void PlayingAgainStopsTheFileBefore()
        {
            File(100000);
            Decoder.DataRequest = false;
            MP3Control.Play();
            byte[] data = File(5000);
            // The second Play must replace the held 100000-byte file, so only the 5000 bytes of
            // the second file arrive.
            MP3Control.Play();
            Decoder.DataRequest = true;
            Played();
            Assert.Equal(data, Decoder.Received);
        }
    }
}
