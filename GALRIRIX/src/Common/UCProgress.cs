/*
 * Shows a LongProcess running on a worker thread, with a progress bar, a timestamped log, a
 * remaining-time estimate and Pause, Finish, Close and Save buttons. StartProcess runs ThreadProc
 * on a new thread, which calls the process's Do. Each ProgressEvent it raises reaches OnProgress,
 * which moves to the UI thread with a blocking Invoke, copies the pause and stop flags into the
 * event args, then updates the bar, the log and the estimate. SetProcess must run before the
 * worker starts; that start happens at Load for the default control and inside SetProcess for the
 * lazy one. The host wires FormProgress_Closing, which sets the stop flag, blocks further screen
 * updates and unsubscribes.
 */
using System;
using System.Threading;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.IO;
namespace GALRIRIX.Common
{
  /// <summary>
  /// UserControl, отображающий ход выполнения процесса 
  /// Обеспечивает индексированный список и управление выполнением процесса
  /// lazy process - не вызывает метод StartProcess самостоятельно, для вызова вызывать StartProcess вручную (для реальных case`ов, когда прогресс передается между разными объектами на виндовс форме)
  /// </summary>
  public class UCProgress : System.Windows.Forms.UserControl
  {
    private System.Windows.Forms.CheckBox cBoxShowInfo;
    private System.Windows.Forms.TextBox textBoxTimeToFinish;
    private System.Windows.Forms.TextBox textBoxFinishDate;
    private System.Windows.Forms.TextBox textBoxBeginDate;
    private System.Windows.Forms.TextBox txtLogText;
    private System.Windows.Forms.Label lblTimeToFinish;
    private System.Windows.Forms.Label lblFinish;
    private System.Windows.Forms.Label lblBegin;
    private System.Windows.Forms.Label lblPercents;
    private System.Windows.Forms.ProgressBar progressBar;
    /// <summary>
    /// Toggled by btnPause_Click on the UI thread; OnProgress copies it into each event's m_Pause.
    /// </summary>
    private bool m_PressedPause;
    /// <summary>
    /// Set by a confirmed Finish, by Close and by FormProgress_Closing, and reset only by
    /// SetProcess. OnProgress copies it into m_Stop, and it also decides whether a disposed log box
    /// is ignored.
    /// </summary>
    private bool m_PressedStop;
    /// <summary>
    /// Once true, OnProgress and log writes change nothing on screen; FormProgress_Closing sets it
    /// while holding mutexLog.
    /// </summary>
    private bool m_Closing;
    /// <summary>
    /// Read once at Load to set the checkbox; after that the checkbox's CheckedChanged keeps it in
    /// step.
    /// </summary>
    public bool ShowInfoMessages;
    /// <summary>
    /// Wraps OnProgress. It is created in the constructor, or in SetProcess for a lazy control, and
    /// subscribed to m_Process.ProgressEvent.
    /// </summary>
    private ProgressHandler m_ProgressHandler;
    private Thread m_Thread;
    /// <summary>
    /// Set by SetProcess and used by ThreadProc and FormProgress_Closing.
    /// </summary>
    private LongProcess m_Process;
    /// <summary>
    /// Projects the finish from the average time per item since TimeStarted, assuming the remaining
    /// items go at the same rate.
    /// </summary>
    private class RestTimeCalculator
    {
      public DateTime TimeStarted;
      public DateTime TimeFinish;
      public DateTime TimeToFinish;
      public RestTimeCalculator(DateTime TimeStarted)
      {
        this.TimeStarted = TimeStarted;
      }
      public void CalculateRestTime(long items_processed, long items_willprocess)
      {
        DateTime now = DateTime.Now;
        TimeSpan past = now - TimeStarted;
        // Example from OnProgress: 20 s after the start with item 9 of 50 current, items_processed
        // is 10 and items_willprocess 41. That gives 2 s per item and 82 s left, so TimeFinish is
        // now plus 82 s and TimeToFinish reads 00:01:22 as a time of day.
        double proc_per_item = ( past.TotalSeconds / items_processed );
        double rest_time = items_willprocess * proc_per_item;
        // A result outside DateTime's range makes AddSeconds throw; the exception is swallowed and
        // the previous values stay.
        try
        {
          TimeFinish = now.AddSeconds(rest_time);
          TimeToFinish = ( DateTime.MinValue ).AddSeconds(rest_time);
        }
        catch (Exception)
        {
          //!!! при окончании процесса вылетает такая шняка
        }
      }
    };
    /// <summary>
    /// Replaced by SetProcess, so the estimate runs from the new start time.
    /// </summary>
    private RestTimeCalculator m_RestTimeCalculator;
    private System.Windows.Forms.Button btnSave;
    private System.Windows.Forms.Button btnFinish;
    private System.Windows.Forms.Button btnPause;
    private System.Windows.Forms.Button btnClose;
    /// <summary>
    /// Distance from the control's right edge to Finish's left edge at its designer position, taken
    /// in the constructor so ShowCloseButton can restore it after a resize.
    /// </summary>
    private int oldFinishXFromRight;
    /// <summary>
    /// Designer layout: Finish and Close start disabled and the info checkbox starts checked. The
    /// bar keeps its default 0 to 100 range, which Percent in OnProgress must stay within.
    /// </summary>
    private void InitializeComponent()
    {
      this.progressBar = new System.Windows.Forms.ProgressBar();
      this.txtLogText = new System.Windows.Forms.TextBox();
      this.lblPercents = new System.Windows.Forms.Label();
      this.btnPause = new System.Windows.Forms.Button();
      this.btnFinish = new System.Windows.Forms.Button();
      this.textBoxBeginDate = new System.Windows.Forms.TextBox();
      this.lblBegin = new System.Windows.Forms.Label();
      this.lblFinish = new System.Windows.Forms.Label();
      this.textBoxFinishDate = new System.Windows.Forms.TextBox();
      this.textBoxTimeToFinish = new System.Windows.Forms.TextBox();
      this.lblTimeToFinish = new System.Windows.Forms.Label();
      this.cBoxShowInfo = new System.Windows.Forms.CheckBox();
      this.btnSave = new System.Windows.Forms.Button();
      this.btnClose = new System.Windows.Forms.Button();
      this.SuspendLayout();
      //
      // progressBar
      //
      this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
      this.progressBar.Location = new System.Drawing.Point(16, 42);
      this.progressBar.Name = "progressBar";
      this.progressBar.Size = new System.Drawing.Size(432, 23);
      this.progressBar.TabIndex = 0;
      //
      // txtLogText
      //
      this.txtLogText.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
      this.txtLogText.Location = new System.Drawing.Point(16, 77);
      this.txtLogText.Multiline = true;
      this.txtLogText.Name = "txtLogText";
      this.txtLogText.ReadOnly = true;
      this.txtLogText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.txtLogText.Size = new System.Drawing.Size(472, 42);
      this.txtLogText.TabIndex = 1;
      this.txtLogText.Text = "";
      this.txtLogText.WordWrap = false;
      //
      // lblPercents
      //
      this.lblPercents.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
      this.lblPercents.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblPercents.Location = new System.Drawing.Point(456, 46);
      this.lblPercents.Name = "lblPercents";
      this.lblPercents.Size = new System.Drawing.Size(32, 16);
      this.lblPercents.TabIndex = 4;
      this.lblPercents.Text = "0 %";
      this.lblPercents.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      //
      // btnPause
      //
      this.btnPause.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
      this.btnPause.Location = new System.Drawing.Point(196, 160);
      this.btnPause.Name = "btnPause";
      this.btnPause.Size = new System.Drawing.Size(92, 23);
      this.btnPause.TabIndex = 5;
      this.btnPause.Text = "Приостановить";
      this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
      //
      // btnFinish
      //
      this.btnFinish.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
      this.btnFinish.Enabled = false;
      this.btnFinish.Location = new System.Drawing.Point(296, 160);
      this.btnFinish.Name = "btnFinish";
      this.btnFinish.Size = new System.Drawing.Size(92, 23);
      this.btnFinish.TabIndex = 7;
      this.btnFinish.Text = "Завершить";
      this.btnFinish.Click += new System.EventHandler(this.btnFinishProcess_Click);
      //
      // textBoxBeginDate
      //
      this.textBoxBeginDate.Location = new System.Drawing.Point(64, 12);
      this.textBoxBeginDate.Name = "textBoxBeginDate";
      this.textBoxBeginDate.ReadOnly = true;
      this.textBoxBeginDate.Size = new System.Drawing.Size(88, 20);
      this.textBoxBeginDate.TabIndex = 9;
      this.textBoxBeginDate.Text = "";
      //
      // lblBegin
      //
      this.lblBegin.Location = new System.Drawing.Point(16, 12);
      this.lblBegin.Name = "lblBegin";
      this.lblBegin.Size = new System.Drawing.Size(52, 20);
      this.lblBegin.TabIndex = 16;
      this.lblBegin.Text = "Начало:";
      this.lblBegin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // lblFinish
      //
      this.lblFinish.Location = new System.Drawing.Point(163, 12);
      this.lblFinish.Name = "lblFinish";
      this.lblFinish.Size = new System.Drawing.Size(72, 20);
      this.lblFinish.TabIndex = 17;
      this.lblFinish.Text = "Окончание:";
      this.lblFinish.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // textBoxFinishDate
      //
      this.textBoxFinishDate.Location = new System.Drawing.Point(228, 12);
      this.textBoxFinishDate.Name = "textBoxFinishDate";
      this.textBoxFinishDate.ReadOnly = true;
      this.textBoxFinishDate.Size = new System.Drawing.Size(88, 20);
      this.textBoxFinishDate.TabIndex = 18;
      this.textBoxFinishDate.Text = "";
      //
      // textBoxTimeToFinish
      //
      this.textBoxTimeToFinish.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
      this.textBoxTimeToFinish.Location = new System.Drawing.Point(400, 12);
      this.textBoxTimeToFinish.Name = "textBoxTimeToFinish";
      this.textBoxTimeToFinish.ReadOnly = true;
      this.textBoxTimeToFinish.Size = new System.Drawing.Size(88, 20);
      this.textBoxTimeToFinish.TabIndex = 19;
      this.textBoxTimeToFinish.Text = "";
      //
      // lblTimeToFinish
      //
      this.lblTimeToFinish.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
      this.lblTimeToFinish.Location = new System.Drawing.Point(341, 12);
      this.lblTimeToFinish.Name = "lblTimeToFinish";
      this.lblTimeToFinish.Size = new System.Drawing.Size(61, 20);
      this.lblTimeToFinish.TabIndex = 20;
      this.lblTimeToFinish.Text = "Осталось:";
      this.lblTimeToFinish.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      //
      // cBoxShowInfo
      //
      this.cBoxShowInfo.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
      this.cBoxShowInfo.Checked = true;
      this.cBoxShowInfo.CheckState = System.Windows.Forms.CheckState.Checked;
      this.cBoxShowInfo.Location = new System.Drawing.Point(16, 128);
      this.cBoxShowInfo.Name = "cBoxShowInfo";
      this.cBoxShowInfo.Size = new System.Drawing.Size(340, 24);
      this.cBoxShowInfo.TabIndex = 21;
      this.cBoxShowInfo.Text = "Показывать подробную информацию на каждый элемент";
      this.cBoxShowInfo.CheckedChanged += new System.EventHandler(this.ShowInfo_CheckedChanged);
      //
      // btnSave
      //
      this.btnSave.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
      this.btnSave.Location = new System.Drawing.Point(16, 160);
      this.btnSave.Name = "btnSave";
      this.btnSave.Size = new System.Drawing.Size(120, 23);
      this.btnSave.TabIndex = 22;
      this.btnSave.Text = "Сохранить журнал ..";
      this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
      //
      // btnClose
      //
      this.btnClose.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
      this.btnClose.Enabled = false;
      this.btnClose.Location = new System.Drawing.Point(396, 160);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(92, 23);
      this.btnClose.TabIndex = 23;
      this.btnClose.Text = "Закрыть";
      this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
      //
      // UCProgress
      //
      this.AutoScroll = true;
      this.AutoScrollMinSize = new System.Drawing.Size(502, 192);
      this.Controls.Add(this.btnClose);
      this.Controls.Add(this.btnSave);
      this.Controls.Add(this.cBoxShowInfo);
      this.Controls.Add(this.textBoxTimeToFinish);
      this.Controls.Add(this.textBoxFinishDate);
      this.Controls.Add(this.textBoxBeginDate);
      this.Controls.Add(this.txtLogText);
      this.Controls.Add(this.lblTimeToFinish);
      this.Controls.Add(this.lblFinish);
      this.Controls.Add(this.lblBegin);
      this.Controls.Add(this.btnFinish);
      this.Controls.Add(this.btnPause);
      this.Controls.Add(this.lblPercents);
      this.Controls.Add(this.progressBar);
      this.Name = "UCProgress";
      this.Size = new System.Drawing.Size(502, 192);
      this.Load += new System.EventHandler(this.FormProgress_Load);
      this.ResumeLayout(false);

    }

    /** для выдачи сообщения о стопе операции 
     */
    public delegate void StartHandler();
    /// <summary>
    /// Raised on the UI thread by OnStartProcess just before Do runs.
    /// </summary>
    public event StartHandler m_StartEvent;
    public delegate void StopHandler();
    /// <summary>
    /// Raised by OnStopProcess both when an early stop is confirmed and after Do returns, so one
    /// run can raise it twice.
    /// </summary>
    public event StopHandler m_StopEvent;

    /// <summary>
    /// Undoes the constructor's shift, measuring from the current right edge because the buttons
    /// are anchored right. At width 502, new_x is 296 and delta is 100, so Pause returns to 196 and
    /// Finish to 296, next to Close at 396.
    /// </summary>
    public void ShowCloseButton()
    {
      btnClose.Visible = true;
      int new_x = Size.Width - oldFinishXFromRight;
      int old_close_x = btnClose.Location.X;
      int delta = old_close_x - new_x;

      btnPause.Location = new Point(btnPause.Location.X - delta, btnPause.Location.Y);
      btnFinish.Location = new Point(new_x, btnFinish.Location.Y);
    }

    public UCProgress() : this(false)
    {
    }

    private bool isLazyProcess;
    /// <summary>
    /// In the default mode the progress handler is made here and Load starts the worker; in lazy
    /// mode both happen in SetProcess.
    /// </summary>
    public UCProgress(bool isLazyProcess)
    {
      this.isLazyProcess = isLazyProcess;

      InitializeComponent();

      DateTime begin = DateTime.Now;

      textBoxBeginDate.Text = begin.ToLongTimeString();

      m_RestTimeCalculator = new RestTimeCalculator(begin);

      if (!isLazyProcess)
      {
        m_ProgressHandler = new ProgressHandler(OnProgress);
      }

      btnClose.Visible = false;

      // With Close hidden, Pause and Finish move right by the Close-to-Finish gap (396 - 296 =
      // 100) to take its place.
      oldFinishXFromRight = Size.Width - btnFinish.Location.X;
      int delta = btnClose.Location.X - btnFinish.Location.X;

      btnPause.Location = new Point(btnPause.Location.X + delta, btnPause.Location.Y);
      btnFinish.Location = new Point(btnFinish.Location.X + delta, btnFinish.Location.Y);
    }

    /// <summary>
    /// Switches the bar, the checkbox, Finish and Pause together; Close and Save are left as they
    /// are.
    /// </summary>
    public void SetEnabledControl(bool isEnabled)
    {
      progressBar.Enabled = cBoxShowInfo.Enabled = btnFinish.Enabled = btnPause.Enabled = isEnabled;
    }

    public void SetEnabledCloseButton(bool isEnabled)
    {
      btnClose.Enabled = isEnabled;
    }

    /// <summary>
    /// Resets the run state so one control can be reused for another process, then subscribes
    /// OnProgress.
    /// </summary>
    public void SetProcess(LongProcess process)
    {
      //обнуляем все независимо от сценария использования
      m_PressedPause = m_PressedStop = m_Closing = false;
      btnPause.Text = "Приостановить";
      DateTime begin = DateTime.Now;
      textBoxBeginDate.Text = begin.ToLongTimeString();
      m_RestTimeCalculator = new RestTimeCalculator(begin);
      // Pause is re-enabled because the end of a previous run disables it.
      btnPause.Enabled = true;

      if (isLazyProcess)
      {
        m_ProgressHandler = new ProgressHandler(OnProgress);
      }

      m_Process = process;

      // Removing before adding keeps a single subscription when SetProcess is called again with
      // the same process, since delegates for the same method and target compare equal.
      m_Process.ProgressEvent -= m_ProgressHandler;
      m_Process.ProgressEvent += m_ProgressHandler;

      // Lazy mode starts the worker here. The default mode waits for Load, so SetProcess has to
      // run before Load or ThreadProc finds m_Process null.
      if (isLazyProcess)
      {
        StartProcess();
      }
    }

    /// <summary>
    /// Makes Close visible and moves Pause and Finish back beside it through ShowCloseButton.
    /// </summary>
    public static UCProgress CreateWithCloseButton()
    {
      UCProgress Result = new UCProgress();
      Result.ShowCloseButton();

      return Result;
    }

    private delegate void UpdateTimePrognozeDelegate(long items_processed, long items_willprocess);

    /** рассчитывает реальное время выполнения задачи, когда скорость выполнения может меняться 
     */
    private void UpdateTimePrognoze(long items_processed, long items_willprocess)
    {
      if (InvokeRequired)
      {
        UpdateTimePrognozeDelegate p = new UpdateTimePrognozeDelegate(UpdateTimePrognoze);
        Invoke(p, new object[] {
          items_processed, items_willprocess
        });
      }
      else
      {
        // Each call rebuilds the estimate from totals since the start, so a change of speed shows
        // up only gradually.
        m_RestTimeCalculator.CalculateRestTime(items_processed, items_willprocess);

        textBoxFinishDate.Text = m_RestTimeCalculator.TimeFinish.ToLongTimeString();
        textBoxTimeToFinish.Text = m_RestTimeCalculator.TimeToFinish.ToLongTimeString();
      }
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    private delegate void OnProgressDelegate(ProgressStopPauseEventArgs e);
    public void OnProgress(ProgressStopPauseEventArgs e)
    {
      // The blocking Invoke makes the worker wait for the UI update, so the flags written below
      // are already in e when the raising code gets control back.
      if (InvokeRequired)
      {
        OnProgressDelegate p = new OnProgressDelegate(OnProgress);
        Invoke(p, new object[] {
          e
        });
      }
      else
      {
        // Flags are copied for every event type, including ones that are not ProgressEventArgs,
        // and even after m_Closing is set.
        e.m_Pause = m_PressedPause;
        e.m_Stop = m_PressedStop;

        ProgressEventArgs arg = e as ProgressEventArgs;
        if (arg != null)
        {
          if (!m_Closing)
          {
            //основное сообщение выводим в ProgressBar
            int percent = arg.Percent;
            // Assigning Value outside the bar's 0 to 100 range throws, so Percent must stay within
            // it; the label changes only when the bar does.
            if (percent != progressBar.Value)
            {
              progressBar.Value = percent;
              lblPercents.Text = String.Format("{0}%", percent);
            }

            //остальные сообщения выводим в лог
            if (arg is InfoProgressEventArgs)
            {
              // Info messages are dropped unless verbose mode is on.
              if (ShowInfoMessages)
              {
                LogMessage(arg.MessageText, "   ");
              }
            }
            else
            {
              // Non-info events are always logged, marked { for start, } for finish and !!! for
              // any other kind.
              string pre_message = " !!! ";

              if (arg is StartProgressEventArgs)
                pre_message = " { ";
              else if (arg is FinishProgressEventArgs)
                pre_message = " } ";

              LogMessage(arg.MessageText, pre_message);
            }

            // The current item is zero-based here: item 9 of 50 counts as 10 done and 41 left.
            UpdateTimePrognoze(( arg.m_CurrentItem ) + 1, arg.m_CountItems - arg.m_CurrentItem);
          }
        }
      }
    }
    /// <summary>
    /// Shared by LogMessageCtrl and FormProgress_Closing, so m_Closing is not set in the middle of
    /// a write.
    /// </summary>
    private Mutex mutexLog = new Mutex();
    /// <summary>
    /// Holds the full log text; txtLogText is rebuilt from it on every 100th line or on a forced
    /// refresh.
    /// </summary>
    private StringBuilder bufLog = new StringBuilder();

    private delegate void LogMessageCtrlDelegate(TextBox txtLog, string message, string prefix, bool force_refresh);

    /** 
     * Вывод сообщения в лог
     * Парметры: лог, сообщение, префикс и признак необходимости обновить лог принудительно */
    private void LogMessageCtrlLocked(TextBox txtLog, string message, string prefix, bool force_refresh)
    {
      if (InvokeRequired)
      {
        LogMessageCtrlDelegate p = new LogMessageCtrlDelegate(LogMessageCtrlLocked);
        Invoke(p, new object[] {
          txtLog, message, prefix, force_refresh
        });
      }
      else
      {
        if (!m_Closing)
        {
          DateTime now = DateTime.Now;
          bufLog.Append(now.ToString());
          bufLog.Append(" -");
          bufLog.Append(prefix);
          bufLog.Append(" ");
          bufLog.Append(message);
          bufLog.Append("\r\n");

          try
          {
            txtLog.AppendText(now.ToString());
            txtLog.AppendText(" -");
            txtLog.AppendText(prefix);
            txtLog.AppendText(" ");
            txtLog.AppendText(message);
            txtLog.AppendText("\r\n");
            count++;
            // On the 100th, 200th and later lines, or when forced, the box's contents are replaced
            // with bufLog. The caret then moves to the end so the newest line stays in view.
            if ((( count % 100 ) == 0) || force_refresh)
              txtLog.Text = bufLog.ToString();
            txtLog.Refresh();
            Int32 end = txtLog.TextLength;
            txtLog.Select(end, 0);
            txtLog.ScrollToCaret();
          }
          catch (ObjectDisposedException e)
          {
            // A disposed log box is ignored only once stop has been set, as when the form closes
            // mid-run; any other disposal is rethrown.
            if (e.ObjectName != "TextBox" || !m_PressedStop)
              throw e;
          }
        }
      }
    }
    /** 
     * Вывод сообщения в лог
     * Парметры: лог, сообщение, префикс и признак необходимости обновить лог принудительно */
    private void LogMessageCtrl(TextBox txtLog, string message, string prefix, bool force_refresh)
    {
      // Moves to the UI thread first and only then takes mutexLog, so the locked write runs on the
      // UI thread.
      if (mutexLog != null)
      {
        if (InvokeRequired)
        {
          Invoke(new LogMessageCtrlDelegate(LogMessageCtrl), new object[] {
            txtLog, message, prefix, force_refresh
          });
          return;
        }
        mutexLog.WaitOne();
        LogMessageCtrlLocked(txtLog, message, prefix, force_refresh);
        mutexLog.ReleaseMutex();
      }
    }
    /** Вывод сообщения в лог
    * Парметры: лог, сообщение и признак необходимости обновить лог принудительно */
    private void LogMessageCtrl(TextBox txtLog, string message, bool force_refresh)
    {
      // These overloads all end in the four-argument LogMessageCtrl, with an empty prefix and no
      // forced refresh by default. The LogMessage forms write to txtLogText, and the Refresh forms
      // force the rebuild.
      LogMessageCtrl(txtLog, message, "", force_refresh);
    }
    /** Вывод сообщения в лог
    * Парметры: лог и сообщение */
    private void LogMessageCtrl(TextBox txtLog, string message)
    {
      LogMessageCtrl(txtLog, message, false);
    }
    /** Вывод сообщения в лог
    * Парметры: лог, сообщение и префикс */
    private void LogMessageCtrl(TextBox txtLog, string message, string prefix)
    {
      LogMessageCtrl(txtLog, message, prefix, false);
    }
    /** Вывод срочного сообщения в лог
    * Парметры: лог и сообщение */
    private void LogMessageCtrlRefresh(TextBox txtLog, string message)
    {
      LogMessageCtrl(txtLog, message, true);
    }

    /** Вывод сообщения в лог книг
    * Парметр: сообщение */
    private void LogMessage(string message)
    {
      LogMessageCtrl(txtLogText, message);
    }
    /** Вывод сообщения в лог книг
    * Парметры: сообщение и префикс */
    private void LogMessage(string message, string prefix)
    {
      LogMessageCtrl(txtLogText, message, prefix);
    }
    /** Вывод срочного сообщения в лог книг
    * Парметр: сообщение */
    private void LogMessageRefresh(string message)
    {
      LogMessageCtrl(txtLogText, message, true);
    }
    /** Вывод срочного сообщения в лог книг
    * Парметры: сообщение и префикс */
    private void LogMessageRefresh(string message, string prefix)
    {
      LogMessageCtrl(txtLogText, message, prefix, true);
    }

    /// <summary>
    /// Finish is enabled here only while paused; the worker receives the new flag at its next
    /// progress event.
    /// </summary>
    private void btnPause_Click(object sender, System.EventArgs e)
    {
      if (!m_PressedPause)
      {
        LogMessageRefresh(string.Format("Приостановлено (выполнено {0}%)", progressBar.Value));

        m_PressedPause = true;
        btnPause.Text = "Возобновить";
        btnFinish.Enabled = true;
      }
      else
      {
        LogMessageRefresh("Возобновлено");

        m_PressedPause = false;
        btnPause.Text = "Приостановить";
        btnFinish.Enabled = false;
      }
    }

    /// <summary>
    /// Needs the control to sit on a form: after setting the stop flag it closes ParentForm.
    /// </summary>
    private void btnClose_Click(object sender, System.EventArgs e)
    {
      LogMessageRefresh(string.Format("Закрыто (выполнено {0}%)", progressBar.Value));

      m_PressedStop = true;
      btnPause.Enabled = false;
      btnFinish.Enabled = false;
      btnClose.Enabled = false;

      ParentForm.Close();
    }

    /// <summary>
    /// Called only on the UI thread, from the Finish confirmation and from AfterThreadProcDo, so it
    /// needs no Invoke.
    /// </summary>
    private void OnStopProcess()
    {
      btnClose.Enabled = true;
      if (m_StopEvent != null)
        m_StopEvent();
    }

    /// <summary>
    /// Keeps Close disabled while the worker runs and raises m_StartEvent on the UI thread.
    /// </summary>
    private void OnStartProcess()
    {
      if (InvokeRequired)
      {
        Invoke(new VoidDelegate(OnStartProcess));
        return;
      }
      btnClose.Enabled = false;
      if (m_StartEvent != null)
        m_StartEvent();
    }

    private void btnFinishProcess_Click(object sender, System.EventArgs e)
    {
      int percent = progressBar.Value;
      string message = string.Format("Вы действительно желаете остановить процесс досрочно\r\n (выполнено только {0}% и после завершения процесс нельзя будет продолжить с того же места)", percent);

      // The stop flag is set only when Alert.YesNo returns true. Close becomes usable at once,
      // without waiting for the worker thread to end.
      if (Alert.YesNo(this, message))
      {
        LogMessageRefresh("Остановлено");

        m_PressedStop = true;

        btnPause.Enabled = false;
        btnFinish.Enabled = false;

        OnStopProcess();
      }
    }

    /** CallBack для завершения процесса в отдельном потоке */
    private delegate void VoidDelegate();
    /** CallBack для завершения процесса в отдельном потоке */
    private void AfterThreadProcDo()
    {
      // Sets the bar to 100 even when the run was stopped early.
      if (InvokeRequired)
      {
        VoidDelegate p = new VoidDelegate(AfterThreadProcDo);
        Invoke(p);
      }
      else
      {
        btnPause.Enabled = false;
        btnFinish.Enabled = false;
        OnStopProcess();

        LogMessageRefresh("Конец", " }}");
        progressBar.Value = 100;
        lblPercents.Text = "100%";
      }
    }

    /// <summary>
    /// Runs on the worker thread; OnStartProcess and the Start and Stop events are passed to the
    /// UI thread.
    /// </summary>
    public void ThreadProc()
    {
      // The start notice and the start log line come first, so Close is disabled before any
      // progress arrives.
      OnStartProcess();
      LogMessageRefresh("Запуск", " {{");

      m_Process.Do();

      // Reached only if Do returns; an exception from Do ends the worker without this cleanup.
      AfterThreadProcDo();
    }

    /// <summary>
    /// Each call starts a new foreground thread on the same m_Process, and m_Thread keeps only the
    /// latest one.
    /// </summary>
    public void StartProcess()
    {
      m_Thread = new Thread(new ThreadStart(ThreadProc));
      m_Thread.Start();
    }

    private void FormProgress_Load(object sender, System.EventArgs e)
    {
      // Setting Checked raises CheckedChanged when the value differs. With ShowInfoMessages left
      // false, the designer's true turns false and the log gets the verbose-off line.
      cBoxShowInfo.Checked = ShowInfoMessages;

      if (!isLazyProcess)
      {
        StartProcess();
      }
    }

    /// <summary>
    /// Has the Closing-event signature and is not subscribed within this class, so the host form
    /// attaches it; m_Process must be set by then.
    /// </summary>
    public void FormProgress_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (mutexLog != null)
      {
        // Stop is set before waiting on the lock, so an OnProgress still in flight passes it on.
        // Removing the handler afterwards ends further UI calls from the process.
        m_PressedStop = true;
        mutexLog.WaitOne();
        m_Closing = true;
        mutexLog.ReleaseMutex();
        m_Process.ProgressEvent -= m_ProgressHandler;
      }
    }

    /// <summary>
    /// Each change, including the one at Load, is logged with a forced refresh.
    /// </summary>
    private void ShowInfo_CheckedChanged(object sender, System.EventArgs e)
    {
      ShowInfoMessages = cBoxShowInfo.Checked;

      string text = ShowInfoMessages ? "Включен многословный режим." : "Выключен многословный режим.";
      LogMessageRefresh(text, " !    ");

    }

    /// <summary>
    /// Suggests a file name built from the current date and time. It writes what the log box shows,
    /// overwriting any existing file, in the system's default ANSI code page.
    /// </summary>
    private void btnSave_Click(object sender, System.EventArgs e)
    {
      SaveFileDialog saveFileDialog = new SaveFileDialog();

      saveFileDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
      string log_file_name = string.Format("log-{0}.txt", DateTime.Now.ToString("dd-MM-yy.HH.mm.ss"));
      saveFileDialog.FileName = log_file_name;
      saveFileDialog.RestoreDirectory = true;

      if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
      {
        using (StreamWriter fileWriter = new StreamWriter(saveFileDialog.FileName, false, Encoding.Default))
        {
          fileWriter.Write(txtLogText.Text);
        }
      }
    }
    /// <summary>
    /// Number of lines written so far; every 100th one triggers the rebuild from bufLog.
    /// </summary>
    int count;
  }
}
