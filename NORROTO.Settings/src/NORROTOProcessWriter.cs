/*
 * Extends StreamWriter so that every line passed to WriteLine gets a timestamp prefix, goes into
 * the file, is logged through log4net and is raised to progress subscribers. Between
 * StartWriteToBuffer and StopWriteToBuffer each line is also kept in an in-memory buffer. When a
 * subscriber is added, the buffered text is sent out at once, so a view opened late still sees
 * earlier lines. The plain WriteLine overload reports 100 total steps with current step 0.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.IO;
using log4net;

namespace NORROTO
{
    public class ProcessProgressEventArgs
    {
        public int CountSteps { get; set; }
        public int CurrentStep { get; set; }
        public string Message { get; set; }
    }

    public class NORROTOProcessWriter : StreamWriter
    {
        /// <summary>
        /// Threshold in milliseconds for the pause warning in SafeCheckLinePause.
        /// </summary>
        static int m_MaxMillisecondsBetweenLines = 1000;

        public delegate void ProcessProgressHandler(ProcessProgressEventArgs e);
        private delegate void WriteToTextBoxDelegate(string text, TextBox textBox);

        public static bool PrintLinePause = true;
        ILog log = LogManager.GetLogger(typeof(NORROTOProcessWriter));

        bool IsOnWriteToBuffer = false;
        StringBuilder BufferText = new StringBuilder();
        event ProcessProgressHandler ProcessHandler;
        /// <summary>
        /// Time of the previous timed line; null means the next check has nothing to compare with.
        /// </summary>
        DateTime? m_LastLineTime = null;

        public NORROTOProcessWriter(string path, bool append, Encoding encoding) : base(path, append, encoding) { }

        /// <summary>
        /// The replay invokes the whole event, so every current subscriber receives the buffered
        /// text again, not only the new one.
        /// </summary>
        public void SetProcessProgressHandler(ProcessProgressHandler handler)
        {
            ProcessHandler += handler;
            InvokeProcessProgressHandler(100, 0, BufferText.ToString());
        }

        public void RemoveProcessProgressHandler(ProcessProgressHandler handler)
        {
            ProcessHandler -= handler;
        }

        /// <summary>
        /// Empties any earlier buffer and timing so a new run starts clean.
        /// </summary>
        public void StartWriteToBuffer()
        {
            IsOnWriteToBuffer = true;
            if (BufferText == null) BufferText = new StringBuilder();
            else BufferText.Remove(0, BufferText.Length);
            m_LastLineTime = null;
        }

        public void StopWriteToBuffer()
        {
            IsOnWriteToBuffer = false;
            m_LastLineTime = null;
        }

        private void WriteToBuffer(string text)
        {
            if (BufferText != null && IsOnWriteToBuffer)
            {
                BufferText.AppendLine(text);
            }
        }

        private void InvokeProcessProgressHandler(int countSteps, int currentStep, string text)
        {
            if (ProcessHandler != null)
            {
                ProcessProgressEventArgs args = new ProcessProgressEventArgs();
                args.CountSteps = countSteps;
                args.CurrentStep = currentStep;
                args.Message = text;
                ProcessHandler(args);
            }
        }

        public override void WriteLine(string text)
        {
            WriteText(100, 0, text);
        }

        public void WriteLine(int countItems, int currentItem, string text)
        {
            WriteText(countItems, currentItem, text);
        }

        private void WriteText(int countItems, int currentItem, string text)
        {
            // When ShowDateInLog is false the brackets stay empty, e.g. "[] - text".
            text = string.Format(
                "[{0}] - {1}",
                Global.ShowDateInLog ? DateTime.Now.ToString() : "",
                text);

            // Order matters: buffer, then subscribers, then file and log. A subscriber that throws
            // stops this line from reaching the file and the log.
            WriteToBuffer(text);
            InvokeProcessProgressHandler(countItems, currentItem, text);
            base.WriteLine(text);
            // Every line is logged at Error level whatever its content.
            log.Error(text);
        }

        private void SafeCheckLinePause()
        {
            DateTime dt = DateTime.Now;
            if (m_LastLineTime.HasValue && PrintLinePause)
            {
                double milliseconds = (dt - m_LastLineTime.Value).TotalMilliseconds;
                if (milliseconds > 0 && milliseconds > m_MaxMillisecondsBetweenLines)
                {
                    string text = string.Format(
                        "AAAAAAAAAAAAAAAAAAAA! пауза ({0} миллисекунд) более {1} миллисекунд!!!!",
                        milliseconds,
                        m_MaxMillisecondsBetweenLines
                    );
                    WriteLine(text);
                }
            }
            if (IsOnWriteToBuffer)
            {
                m_LastLineTime = dt;
            }
        }
    }
}
