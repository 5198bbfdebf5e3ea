/*
 * Drives NORROTOProcessWriter through its buffer and progress-handler calls, then checks both the
 * progress events raised and the lines left in the log file. Lines written while buffering are
 * held and replayed whenever a handler is set. A line written after StopWriteToBuffer is not part
 * of that replay.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using NORROTO;
using Xunit;

namespace Tests.Data
{
    public class ProcessWriterTests
    {
        [Fact]
        public void WritesTheLogAndRaisesProgressReplayingTheBufferToLateListeners()
        {
            string path = Path.GetTempFileName();
            try
            {
                var events = new List<ProcessProgressEventArgs>();
                var late = new List<ProcessProgressEventArgs>();
                using (var writer = new NORROTOProcessWriter(path, false, Encoding.UTF8))
                {
                    writer.StartWriteToBuffer();
                    writer.WriteLine("первая");
                    // Setting a handler replays what the buffer holds, so this handler first gets
                    // первая, with 100 steps at step 0.
                    writer.SetProcessProgressHandler(e => events.Add(e));
                    writer.WriteLine(10, 3, "вторая");
                    writer.StopWriteToBuffer();
                    // Written after buffering stopped: it reaches the file but is absent from what
                    // the late handler is replayed.
                    writer.WriteLine("третья");
                    writer.SetProcessProgressHandler(e => late.Add(e));
                }

                Assert.Equal(4, events.Count); // the replay to the late listener reaches both
                Assert.Equal(new[] { 100, 0 }, new[] { events[0].CountSteps, events[0].CurrentStep });
                Assert.EndsWith("] - первая", events[0].Message.TrimEnd());
                Assert.Equal(new[] { 10, 3 }, new[] { events[1].CountSteps, events[1].CurrentStep });
                Assert.EndsWith("] - вторая", events[1].Message);
                Assert.Contains("вторая", late[0].Message);
                Assert.DoesNotContain("третья", late[0].Message);

                string[] lines = File.ReadAllLines(path);
                // All three lines reach the file, whether or not they were buffered.
                Assert.Equal(3, lines.Length);
                Assert.EndsWith("] - третья", lines[2]);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
