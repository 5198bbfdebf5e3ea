/*
 * Builds a vertical timeline for a letter in the gridLineTime grid. The letter's sending, its
 * signatures, the signatures on its documents, the same events for its sub-letters and, for a
 * workflow-owning letter, its plan steps each become a LineTimeItem. The items are sorted with
 * LineTimeItemComparer, and each one is drawn in its own grid row with a connector line, a point
 * icon, action text and a date. Dated items are drawn green and undated ones gray, and a final row
 * marks the end of the workflow. Before DataLoad draws a dated item, home must be set; Init must
 * have supplied the click handlers before a signer with a known user is drawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Documents;
using NORROTO.UIBase.Icons;
using NORROTO.NHiber;
using NORROTO.Mock;
using SignatureList = NORROTO.Mock.SignatureList;

namespace NORROTO
{
	/// <summary>
	/// Interaction logic for LineTime.xaml
	/// </summary>
	public partial class LineTime : UserControl
	{
		/// <summary>
		/// Used only by DrawItems, which calls GetUserInSession on it for every dated item, so it
		/// must be assigned before DataLoad receives data that has dates.
		/// </summary>
		public IHome home;
		public LineTime()
		{
			InitializeComponent();

			// Grid styling is set in code after InitializeComponent has created gridLineTime from
			// the XAML.
			this.gridLineTime.Background = System.Windows.Media.Brushes.White;
			this.gridLineTime.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
			this.gridLineTime.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
			this.gridLineTime.ShowGridLines = false;
		}
		/// <summary>
		/// Stored by Init and wrapped into RoutedEventHandler delegates by DrawTextAndUser;
		/// building such a delegate from a null field throws, so Init must run before a signer with
		/// a known user is drawn.
		/// </summary>
		private EventHandler handlerLinkUserClick;
		private EventHandler handlerLinkClientClick;
		
		/// <summary>
		/// Инициализация обработчиков нажатия на ссылки
		/// </summary>
		/// <param name="handlerUserClick">обработчик нажатия на пользователя</param>
		/// <param name="handlerClientClick">обработчик нажатия на организацию</param>
		public void Init(EventHandler handlerUserClick, EventHandler handlerClientClick)
		{
			this.handlerLinkUserClick = handlerUserClick;
			this.handlerLinkClientClick = handlerClientClick;
		}

		//Коллекция подготовленных объетов к отрисовке
		private List<LineTimeItem> Items;
		
		/// <summary>
		/// Очистка таблицы
		/// </summary>
		private void ClearGrid()
		{
			// Removes all columns, rows and children so each load rebuilds from scratch; without
			// this, a second DataLoad would add rows under the old timeline.
			if (this.gridLineTime.ColumnDefinitions.Count > 0)
			{
				this.gridLineTime.ColumnDefinitions.Clear();
			}
			if (this.gridLineTime.RowDefinitions.Count > 0)
			{
				this.gridLineTime.RowDefinitions.Clear();
			}
			if (this.gridLineTime.Children.Count > 0)
			{
				this.gridLineTime.Children.Clear();
			}
		}
		
		/// <summary>
		/// Отрисовка Line-Time
		/// </summary>
		/// <param name="letter">письмо</param>
		/// <param name="documents">документы письма</param>
		public void DataLoad(ILetter letter, IList<IDocument> documents)
		{
			// The grid is cleared before the null check, so a null letter leaves the control empty
			// rather than showing the previous timeline.
			this.ClearGrid();
			
			if (letter == null)
			{
				return;
			}
			// A new list for each load; PrepareItems and its recursive calls for sub-letters all
			// append to this same instance.
			this.Items = new List<LineTimeItem>();

			this.PrepareItems(letter, documents);
			
			LineTimeItemComparer comparer = new LineTimeItemComparer();
			// Dated items come first in date order, and undated items such as plan steps come
			// after them.
			this.Items.Sort(comparer);
			
			// Column 0 (50 px) holds the points and connector lines, column 1 takes the remaining
			// width for the action and signer text, and column 2 (150 px) holds the date.
			System.Windows.Controls.ColumnDefinition col1 = new System.Windows.Controls.ColumnDefinition();
			col1.Width = new System.Windows.GridLength(50);
			System.Windows.Controls.ColumnDefinition col2 = new System.Windows.Controls.ColumnDefinition();
			System.Windows.Controls.ColumnDefinition col3 = new System.Windows.Controls.ColumnDefinition();
			col3.Width = new System.Windows.GridLength(150);
			this.gridLineTime.ColumnDefinitions.Add(col1);
			this.gridLineTime.ColumnDefinitions.Add(col2);
			this.gridLineTime.ColumnDefinitions.Add(col3);
			
			// Row 0 is a 19 px spacer, so the first item lands in row 1; DrawItems relies on this
			// to skip the connector above the first point.
			System.Windows.Controls.RowDefinition row1 = new System.Windows.Controls.RowDefinition();
			row1.Height = new System.Windows.GridLength(19);
			this.gridLineTime.RowDefinitions.Add(row1);

			bool isEndLine = false;

			if (Items.Count != 0)
			{
				// On return, isEndLine tells whether the last drawn item has a date.
				this.DrawItems(letter.WorkflowPlan, ref isEndLine);

				var state = new List<string>();
				state.AddRange(Kernel.MessageState.PossibleValues());
				// Because undated items sort last, a dated last item means every item is dated;
				// the end marker is then green only if the letter's State is one of the
				// MessageState values or is empty.
				this.DrawEndElement(isEndLine && (state.Contains(letter.State) || letter.State == ""));
			}
		}
		
		//Подготовка items
		private void PrepareItems(ILetter letter, IList<IDocument> documents)
		{
			// The letter's own signatures are stored as XML; sub-letters are looked up only when
			// the letter has a message id.
			ISignatureList letterSignatures = SignatureList.ParseXmlString(letter.SignaturesXml);
			IList subLetters = string.IsNullOrEmpty(letter.id_Message) ? null : NORROTO.FO.AllLetterFO.GetLetterIsNotWorkflowOwner(null, letter.id_Message, false);

			this.PrepareItemsLetter(letter);
			this.PrepareItemsSignatures(letterSignatures, letter.Subject, letter.id_Reaction, letter.id_ReplyTo);
			this.PrepareItemsDocuments(documents);
			// Each sub-letter goes back through PrepareItems, so nested sub-letters and their
			// documents are gathered too, all into the same Items list.
			this.PrepareItemsSubLetters(subLetters);

			// Plan steps are added only for the workflow-owning letter.
			if (letter.IsWorkflowOwner)
			{
				this.PrepareItemsWorkflowPlan(letter.WorkflowPlan);
			}
		}

		//Item - отправление
		private void PrepareItemsLetter(ILetter letter)
		{
			if (letter != null)
			{
				if (letter.DateOutcoming != null)
				{
					LineTimeItem itemOut = new LineTimeItem();
					// Index records insertion order and is the comparer's tie breaker, so items
					// with equal dates keep the order in which they were added.
					itemOut.Index = this.Items.Count;
					// Reaction "1" with a non-empty id_ReplyTo gives the reply text, reaction "1"
					// without a reply target gives the report text, and anything else gives the
					// plain letter text.
					itemOut.Action = !string.IsNullOrEmpty(letter.id_ReplyTo) && letter.id_Reaction == "1" ? "Отправлен ответ" : letter.id_Reaction == "1" ? "Отправлен отчет" : "Отправлено письмо";
					itemOut.Title = string.Format("\"{0}\"", letter.Subject);
					itemOut.Date = letter.DateOutcoming;
					// From is cast to IUserProxy to read the sender's id; a From of any other type
					// throws InvalidCastException.
					itemOut.SignerId = ((IUserProxy) letter.From).UserId;
					this.Items.Add(itemOut);
				}
			}
		}
		
		//Items - подписи
		private void PrepareItemsSignatures(ISignatureList signatures, string subject, string id_Reaction, string id_ReplyTo)
		{
			if (signatures != null && signatures.Signatures.Count != 0)
			{
				foreach (ISignature item in signatures.Signatures)
				{
					LineTimeItem itemSignLetter = new LineTimeItem();
					itemSignLetter.Index = this.Items.Count;
					// Uses the same wording rule as the sending item; one item is added per
					// signature, dated with that signature's time.
					itemSignLetter.Action = !string.IsNullOrEmpty(id_ReplyTo) && id_Reaction == "1" ? "Подписан ответ" : id_Reaction == "1" ? "Подписан отчет" : "Подписано письмо";
					itemSignLetter.Title = string.Format("\"{0}\"", subject);
					itemSignLetter.Date = item.Time;
					itemSignLetter.SignerId = item.UserId;
					this.Items.Add(itemSignLetter);
				}
			}
		}

		//Items - документ письма
		private void PrepareItemsDocuments(IList<IDocument> documents)
		{
			if (documents != null && documents.Count != 0)
			{
				foreach (IDocument item in documents)
				{
					ISignatureList signatures = SignatureList.ParseXmlString(item.SignaturesXml);
					foreach (ISignature itemS in signatures.Signatures)
					{
						LineTimeItem itemSDoc = new LineTimeItem();
						itemSDoc.Index = this.Items.Count;
						// A signature with an empty user id is labelled as sent, and any other as
						// signed by that user.
						itemSDoc.Action = itemS.UserId == Guid.Empty ? "Отправлено" : "Подписано";
						itemSDoc.Title = string.Format("\"{0}\"", item.Subject);
						itemSDoc.Date = itemS.Time;
						itemSDoc.SignerId = itemS.UserId;
						this.Items.Add(itemSDoc);
					}
				}
			}
		}

		//Items - подпись для подчиненных писем
		private void PrepareItemsSubLetters(IList subLetters)
		{
			if (subLetters != null && subLetters.Count > 0)
			{
				foreach (ILetter letterSub in subLetters)
				{
					this.PrepareItems(letterSub, letterSub.Documents);
				}
			}
		}
		//Items - план
		private void PrepareItemsWorkflowPlan(string workflowPlan)
		{
			if (string.IsNullOrEmpty(workflowPlan))
			{
				return;
			}
			
			Kernel.WorkflowPlan workflow = NORROTO.Kernel.WorkflowPlan.CreateFromXmlString(workflowPlan);
			foreach (Kernel.WorkflowPlanItem pl in workflow)
			{
				LineTimeItem itemPlan = new LineTimeItem();
				itemPlan.Index = this.Items.Count;
				// Only the name is set, so Date stays null and SignerId stays Guid.Empty; the step
				// sorts after the dated events and is drawn gray without a signer.
				itemPlan.Action = pl.Name;
				this.Items.Add(itemPlan);
			}
		}
		
		//Отрисовка Items
		private void DrawItems(string workfowPlan, ref bool isEndLine)
		{
			foreach (LineTimeItem item in this.Items)
			{
				// Overwritten for each item, so after the loop it holds the state of the last
				// item.
				isEndLine = item.Date != null;
				System.Windows.Controls.RowDefinition rowNext = new System.Windows.Controls.RowDefinition();
				rowNext.MinHeight = 50;
				this.gridLineTime.RowDefinitions.Add(rowNext);
				// Index of the row just added; the first item gets row 1 because row 0 is the
				// spacer.
				int count = this.gridLineTime.RowDefinitions.Count - 1;
				if (count != 1)
				{
					// The connector goes in the previous row and takes the colour of the current
					// item; for the third item count is 3, so the line is placed in row 2.
					this.DrawLine(isEndLine ? "green_line.png" : "gray_line.png", count - 1, 1);
				}
				this.DrawPoint(isEndLine ? "green_point.png" : "gray_point.png", count);
				// An undated item has no signer to look up, so only its text is drawn.
				if (item.Date == null)
				{
					this.DrawText(item.Action, item.Title, count, 1);
				}
				else
				{
					this.DrawTextAndUser(item.Action, item.Title, this.home.GetUserInSession(item.SignerId), count, 1);
				}
				// For a null Date, ToString on the empty Nullable returns an empty string, which
				// leaves the date column blank.
				this.DrawText(item.Date.ToString(), "", count, 2);
			}
		}
		
		//Draw text and user without font size.
		private void DrawTextAndUser(string text1, string text2, IUser user, int row, int col)
		{
			// Puts the action label, the bold title, a line break, a signature icon and a smaller
			// signer line into one TextBlock, then places it in the given cell.
			TextBlock txtBlock = new TextBlock();
			System.Windows.Controls.Label lbl = new System.Windows.Controls.Label();
			lbl.Content = text1;
			System.Windows.Controls.Label lbl2 = new System.Windows.Controls.Label();
			lbl2.FontWeight = System.Windows.FontWeights.Bold;
			lbl2.Content = text2;
			txtBlock.Inlines.Add(lbl);
			txtBlock.Inlines.Add(lbl2);
			txtBlock.Inlines.Add(new LineBreak());
			
			System.Windows.Controls.Image sign = new System.Windows.Controls.Image();
			System.Windows.Media.Imaging.BitmapImage bmi = new System.Windows.Media.Imaging.BitmapImage();
			bmi.BeginInit();
			bmi.StreamSource = IconList.GetStreamSourceImage("sign.png");
			bmi.EndInit();
			sign.Source = bmi;
			sign.Height = 18;
			sign.Width = 18;
			
			sign.Margin = new System.Windows.Thickness(4, 0, 0, 0);
			txtBlock.Inlines.Add(sign);
			
			TextBlock txtBlockSub = new TextBlock();
			// The signer line is 1.8 units smaller than the label font, and its negative top
			// margin pulls it up toward the line above.
			txtBlockSub.Margin = new System.Windows.Thickness(2, -7, 0, 0);
			txtBlockSub.FontSize = lbl.FontSize - 1.8;
			string nameUser = null;
			// With no user, a fixed operator text is shown and no links are created.
			if (user == null)
			{
				Run runX = new Run("Оператор(Специализированный оператор связи)");
				txtBlockSub.Inlines.Add(runX);
			}
			else
			{
				nameUser = user.UserName;
				Run runUser = new Run(nameUser);
				Hyperlink linkUser = new Hyperlink(runUser);
				// DataContext carries the clicked object, so the shared handler can tell which
				// user was clicked; the client link does the same with user.Client.
				linkUser.DataContext = user;
				linkUser.Click += new System.Windows.RoutedEventHandler(this.handlerLinkUserClick.Invoke);
				txtBlockSub.Inlines.Add(linkUser);
				Run runOpen = new Run(" (");
				txtBlockSub.Inlines.Add(runOpen);
				// The client's display name comes from casting Client to IFolderable.
				var globalName = ((IFolderable)user.Client).GlobalName;
				Run runDep;
				runDep = new Run(globalName);
				Hyperlink linkClient = new Hyperlink(runDep);
				linkClient.DataContext = user.Client;
				linkClient.Click += new System.Windows.RoutedEventHandler(this.handlerLinkClientClick.Invoke);
				txtBlockSub.Inlines.Add(linkClient);
				Run runClose = new Run(")");
				txtBlockSub.Inlines.Add(runClose);
			}
			
			txtBlock.Inlines.Add(txtBlockSub);
			
			System.Windows.Controls.Grid.SetColumn(txtBlock, col);
			System.Windows.Controls.Grid.SetRow(txtBlock, row);
			this.gridLineTime.Children.Add(txtBlock);
		}

		//Draw text without font size.
		private void DrawText(string text1, string text2, int row, int col)
		{
			// Two-part text: a normal label followed by a bold one, in one TextBlock placed at the
			// given row and column.
			TextBlock txtBlock = new TextBlock();
			System.Windows.Controls.Label lbl = new System.Windows.Controls.Label();
			lbl.Content = text1;
			System.Windows.Controls.Label lbl2 = new System.Windows.Controls.Label();
			lbl2.FontWeight = System.Windows.FontWeights.Bold;
			lbl2.Content = text2;
			txtBlock.Inlines.Add(lbl);
			txtBlock.Inlines.Add(lbl2);
			System.Windows.Controls.Grid.SetColumn(txtBlock, col);
			System.Windows.Controls.Grid.SetRow(txtBlock, row);
			this.gridLineTime.Children.Add(txtBlock);
		}
		
		//Отрисовка завершения документооборота
		private void DrawEndElement(bool isEndLine)
		{
			// Runs only when at least one item row exists below the spacer row.
			if (this.gridLineTime.RowDefinitions.Count > 1)
			{
				System.Windows.Controls.RowDefinition rowNext = new System.Windows.Controls.RowDefinition();
				this.gridLineTime.RowDefinitions.Add(rowNext);
				int count = this.gridLineTime.RowDefinitions.Count - 1;
				// The extra row gets a connector from the last point, an end icon in place of a
				// point, and the completion text in the text column.
				this.DrawLine(isEndLine ? "green_line.png" : "gray_line.png", count - 1, 1);
				this.DrawPoint(isEndLine ? "green_end_line.png" : "gray_end_line.png", count);
				this.DrawText("Документооборот завершен", "", this.gridLineTime.RowDefinitions.Count - 1, 1);
			}
		}

		//Отрисовка точки
		private void DrawPoint(string icon, int row)
		{
			System.Windows.Controls.Image imgSet = new System.Windows.Controls.Image();
			System.Windows.Media.Imaging.BitmapImage bmi = new System.Windows.Media.Imaging.BitmapImage();
			bmi.BeginInit();
			bmi.StreamSource = IconList.GetStreamSourceImage(icon);
			bmi.EndInit();
			imgSet.Source = bmi;
			// Top alignment puts each point at the top of its item row, centred in column 0.
			imgSet.VerticalAlignment = System.Windows.VerticalAlignment.Top;
			imgSet.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			System.Windows.Controls.Grid.SetRow(imgSet, row);
			System.Windows.Controls.Grid.SetColumn(imgSet, 0);
			this.gridLineTime.Children.Add(imgSet);
		}
		
		//Отрисовка линии
		private void DrawLine(string icon, int row, int rowCount)
		{
			System.Windows.Controls.Image imgSet = new System.Windows.Controls.Image();
			System.Windows.Media.Imaging.BitmapImage bmi = new System.Windows.Media.Imaging.BitmapImage();
			bmi.BeginInit();
			bmi.StreamSource = IconList.GetStreamSourceImage(icon);
			bmi.EndInit();
			imgSet.Source = bmi;
			imgSet.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			// The image is stretched to fill the cell below a 6-unit top margin; every caller
			// passes a rowCount of 1.
			imgSet.Stretch = System.Windows.Media.Stretch.Fill;
			imgSet.Margin = new System.Windows.Thickness(0, 6, 0, 0);
			System.Windows.Controls.Grid.SetRow(imgSet, row);
			System.Windows.Controls.Grid.SetRowSpan(imgSet, rowCount);
			System.Windows.Controls.Grid.SetColumn(imgSet, 0);
			this.gridLineTime.Children.Add(imgSet);
		}
	}
	
	/// <summary>
	/// A null Date marks an undated step; SignerId is looked up through home only for dated items.
	/// </summary>
	public class LineTimeItem //Класс, хранящий элемент Line-Time для его отрисовки
	{
		public int Index { get; set; }

		public string Action { get; set; }
		public string Title { get; set; }
		public DateTime? Date { get; set; }
		public Guid SignerId { get; set; }
	}

	public class LineTimeItemComparer : IComparer<LineTimeItem>
	{
		/// <summary>
		/// Example: A (Index 0, 10:00), B (Index 1, no date) and C (Index 2, 09:00) sort as C, A,
		/// B; two undated items keep their Index order.
		/// </summary>
		public int Compare(LineTimeItem item1, LineTimeItem item2)
		{
			if (item1.Date == null)
			{
				if (item2.Date == null)
				{
					return item1.Index.CompareTo(item2.Index);
				}
				return 1;
			}
			if (item2.Date == null)
			{
				return -1;
			}
			int Compare = item1.Date.Value.CompareTo(item2.Date.Value);
			if (Compare != 0)
			{
				return Compare;
			}
			return item1.Index.CompareTo(item2.Index);
		}
	}
}
