using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace GALRIRIX.Common
{
	/// <summary>
	/// Collects the controls marked invalid during one validation pass, colours them and sets their
	/// tooltips; every check does nothing until Initialize has been called.
	/// </summary>
	public class ValidationContext
	{
		/// <summary>
		/// Controls in the order they were marked; a control failing two checks appears twice, and
		/// Validated is true only while the list is empty.
		/// </summary>
		protected System.Collections.ArrayList _controls;
		protected ToolTip _toolTip;
		protected Color _colorBad;
		protected bool _validationEnabled;
		/// <summary>
		/// Lowest digit count a post code may have; only values 0 to 6 are used, anything else
		/// falls back to exactly six digits.
		/// </summary>
		public static int m_StaticPostIndexMinCountDigits = 6;

		public ValidationContext()
		{
			Init(new ToolTip());
		}

		public ValidationContext(ToolTip toolTip)
		{
			Init(toolTip);
		}

		private void Init(ToolTip toolTip)
		{
			_controls = new ArrayList();
			_toolTip = toolTip;
			// Clears tooltips left on a shared ToolTip from earlier use, so stale messages do not
			// show before the first pass.
			_toolTip.RemoveAll();
			_colorBad = GetBadValueColor();
			// Validation stays off until Initialize, so checks run while a form is still loading
			// mark nothing.
			_validationEnabled = false;
		}

		/// <summary>
		/// Returns the first control which contains wrong value
		/// by order of controls marking
		/// </summary>
		public Control FirstNotValidCtl
		{
			// Throws when nothing was marked, so read this only after Validated has returned
			// false.
			get { return _controls[0] as Control; }
		}

		public static Color GetBadValueColor()
		{
			Color clr = Color.FromKnownColor(KnownColor.Window);
			// 382 is about half of 765, the largest R+G+B sum; a light window colour is tinted by
			// scaling green and blue, e.g. white becomes (255, 221, 196), while a dark one gets
			// 100 added to red, capped at 255.
			if(clr.R + clr.G + clr.B > 382)
				return Color.FromArgb(clr.R, (int)(clr.G*.867), (int)(clr.B*.77));
			int red = clr.R + 100;
			if(red > 255)
				red = 255;
			return Color.FromArgb(red, clr.G, clr.B);
		}

		public virtual string GetNotValidCtlNameList(string CtlTab, string ParentTab)
		{
			StringBuilder sb = new StringBuilder();
			foreach(Control ctl in _controls)
			{
				if(ctl.Tag != null)
				{
					// Each parent's Tag name is written once before its first listed control, so
					// controls sharing a parent are grouped under one heading.
					string parentName = ctl.Parent.Tag == null ? "" : ctl.Parent.Tag.ToString();
					// IndexOf searches all text built so far, so a parent name that already
					// appears inside an earlier entry is not written again.
					if(sb.ToString().IndexOf(parentName)<0 && parentName!="")
						sb.Append(ParentTab + parentName + ":\n");
					sb.Append(CtlTab + ctl.Tag.ToString() + "\n");
				}
			}
			return sb.ToString();
		}

		public void Initialize()
		{
			_validationEnabled = true;
		}

		public void StartValidation()
		{
			// Restores colours on the controls left from the previous pass and empties the list,
			// so each pass starts with no errors.
			ClearAllMarkers();
			_toolTip.RemoveAll();
		}

		public bool Validated
		{
			get { return (_controls.Count == 0); }
		}

		private void ClearAllMarkers()
		{
			foreach(Control ctl in _controls)
				MarkValid(ctl);
			_controls.Clear();
		}

		private void MarkValidatedControl(Control ctl)
		{
			MarkValidatedControl(ctl, true);
		}

		/// <summary>
		/// Sets the appropriate color (background, etc.) to mark the control as valid or invalid
		/// </summary>
		/// <param name="ctl">Control to be marked</param>
		private void MarkValidatedControl(Control ctl, bool okValidated)
		{
			// Disabled and read-only text controls always get the control colour, whatever the
			// result, so they never show the error colour.
			if(!ctl.Enabled || ctl is TextBoxBase && ((TextBoxBase)ctl).ReadOnly)
			{
				ctl.BackColor = SystemColors.Control;
				return;
			}
			Color clrBack = SystemColors.Window;
			// Matching is by exact type name, so subclasses with other names are never recoloured,
			// though they are still listed and get a tooltip.
			switch(ctl.GetType().Name)
			{
				case "TextBox":
				case "ListBox":
				case "ComboBox":
				case "CheckedListBox":
				case "SmartCheckedListBox":
				case "MaskedTextBox":
					ctl.BackColor = okValidated ? clrBack : _colorBad;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Adds message to the control's tooltip
		/// </summary>
		/// <param name="ctl">Control to start the tooltip for</param>
		/// <param name="message">Message in the tooltip</param>
		public virtual void MarkError(Control ctl, string message)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Added before colouring so the list keeps marking order, which FirstNotValidCtl and
			// GetNotValidCtlNameList depend on.
			_controls.Add(ctl);
			MarkValidatedControl(ctl, false);
			_toolTip.SetToolTip(ctl, message);
		}

		/// <summary>
		/// Sets specified control as valid
		/// </summary>
		public virtual void MarkValid(Control ctl)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			MarkValidatedControl(ctl);
		}

		/// <summary>
		/// If the condition is met sets the appropriate color (background, etc.) to mark the control as valid or invalid
		/// </summary>
		/// <param name="ctl">Control to be marked</param>
		/// <param name="okInvalid">Boolean expression. If returns false the control is valid, otherwise it is a bad value</param>
		/// <param name="message">Message in the tooltip in case of invalid value</param>
		public virtual void ValidateIf(Control ctl, bool okInvalid, string message)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;
			if (okInvalid)
				MarkError(ctl, message); // Mark as invalid
		}

		/// <summary>
		/// If the supplied control is empty (contains empty string or white spaces only) 
		/// the appropriate color (background, etc.) is set to mark the control as invalid
		/// </summary>
		public virtual void ValidateRequired(Control ctl)
		{
			ValidateRequired(ctl, -1);
		}

		/// <summary>
		/// If the supplied control is empty (contains empty string or white spaces only) 
		/// the appropriate color (background, etc.) is set to mark the control as invalid
		/// </summary>
		public virtual void ValidateRequiredEnglish(Control ctl)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;
			if (ctl.Text.Trim()==string.Empty)
				MarkError(ctl, "The field can not be empty.");
		}

		/// <summary>
		/// minWidth of zero or less turns the length check off; the length counts untrimmed text,
		/// so padding spaces count towards the minimum.
		/// </summary>
		public virtual void ValidateRequired(Control ctl, int minWidth)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;
			// If the control contains only spaces, "mark" it as such
			if (ctl.Text.Trim()==string.Empty)
				MarkError(ctl, "Поле не может быть пустым");
			else if (minWidth > 0 && ctl.Text.Length < minWidth)
				MarkError(ctl, string.Format("Значение слишком мало — минимум {0} символов", minWidth));
		}

		public virtual void ValidateRegEx(Control ctl, string pattern, string message)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;
			// An empty field passes every format check; pair it with ValidateRequired when a value
			// is needed.
			if (ctl.Text == string.Empty)
				return;
			// The pattern is used as given, so without ^ and $ a match anywhere in the text is
			// enough.
			Regex re = new Regex(pattern);
			if (re.IsMatch(ctl.Text))
				return;
			MarkError(ctl, message);
		}

		public virtual void ValidateInteger(Control ctl)
		{
			ValidateInteger(ctl, Int32.MinValue, Int32.MaxValue);
		}

		public virtual void ValidateInteger(Control ctl, Int32 minValue, Int32 maxValue)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;
			// If conrol contains empty string, do not check the value
			if (ctl.Text == string.Empty)
				return;
			Int32 intValue;		
			try 
			{
				intValue = Int32.Parse(ctl.Text);
			}	
			catch
			{
				MarkError(ctl, "Введенное значение не является числом");
				return;
			}
			// The type's own MinValue and MaxValue mean no bound, so a bound equal to either of
			// them is never enforced.
			if ((minValue != Int32.MinValue && intValue < minValue) ||
				(maxValue != Int32.MaxValue && intValue > maxValue))
			{
				String msg = String.Empty;
				if (minValue != Int32.MinValue && maxValue != Int32.MaxValue)
					msg = String.Format("Значение должно быть в диапазоне: {0} .. {1}", minValue, maxValue);
				else if (minValue != Int32.MinValue)
					msg = String.Format("Неверное значение. Минимальное значение: {0}", minValue);
				else if (maxValue != Int32.MaxValue)
					msg = String.Format("Неверное значение. Максимальное значение: {0}", maxValue);
				MarkError(ctl, msg);
			}
		}

		public virtual void ValidateDecimal(Control ctl)
		{
			ValidateDecimal(ctl, Decimal.MinValue, Decimal.MaxValue);
		}

		public virtual void ValidateDecimal(Control ctl, Decimal minValue, Decimal maxValue)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;
			// If conrol contains empty string, do not check the value
			if (ctl.Text == string.Empty)
				return;
			// StringUtil.IsNumeric runs first; Decimal.Parse below uses the current culture and
			// its failure gives the same message.
			if (!StringUtil.IsNumeric(ctl.Text))
			{
				MarkError(ctl, "Введенное значение не является числом");
				return;
			}
			Decimal decimalValue;		
			try 
			{
				decimalValue = Decimal.Parse(ctl.Text);
			}	
			catch
			{
				MarkError(ctl, "Введенное значение не является числом");
				return;
			}
			if ((minValue != Decimal.MinValue && decimalValue < minValue) ||
				(maxValue != Decimal.MaxValue && decimalValue > maxValue))
			{
				String msg = String.Empty;
				if (minValue != Decimal.MinValue && maxValue != Decimal.MaxValue)
					msg = String.Format("Значение поля должно быть между {0} .. {1}", minValue, maxValue);
				else if (minValue != Decimal.MinValue)
					msg = String.Format("Слишком маленькое значение. Значение должно быть больше или равно {0}", minValue);
				else if (maxValue != Decimal.MaxValue)
					msg = String.Format("Слишком большое значение. Значение должно быть меньше или равно {0}", maxValue);
				MarkError(ctl, msg);
			}
		}

		public virtual void ValidateDouble(Control ctl)
		{
			ValidateDouble(ctl, double.MinValue, double.MaxValue);
		}
		/// <summary>
		/// Произволит валидацию числового контрола типа double
		/// </summary>
		/// <param name="ctl">Валидируемый контрол</param>
		/// <param name="minValue">Нижняя граница допустимого значения</param>
		/// <param name="maxValue">Верхняя граница допустимого значения</param>
		public virtual void ValidateDouble(Control ctl, double minValue, double maxValue)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;
			// If conrol contains empty string, do not check the value
			if (ctl.Text == string.Empty)
				return;
			if (!StringUtil.IsNumeric(ctl.Text))
			{
				MarkError(ctl, "Введенное значение не является числом");
				return;
			}
			double doubleValue;		
			try 
			{
				doubleValue = double.Parse(ctl.Text);
			}	
			catch
			{
				MarkError(ctl, "Введенное значение не является числом");
				return;
			}
			if ((minValue != Double.MinValue && doubleValue < minValue) ||
				(maxValue != Double.MaxValue && doubleValue > maxValue))
			{
				String msg = String.Empty;
				if (minValue != double.MinValue && maxValue != double.MaxValue)
					msg = String.Format("Значение поля должно быть между {0} .. {1}", minValue, maxValue);
				else if (minValue != double.MinValue)
					msg = String.Format("Слишком маленькое значение. Значение должно быть больше или равно {0}", minValue);
				else if (maxValue != double.MaxValue)
					msg = String.Format("Слишком большое значение. Значение должно быть меньше или равно {0}", maxValue);
				MarkError(ctl, msg);
			}
		}

		public virtual void ValidatePercent(Control ctl)
		{
			// Up to four whole digits, an optional comma with one or two decimals, then an
			// optional percent sign, e.g. 12,5% or 1000.
			ValidateRegEx(ctl, @"^\d{1,4}(\,\d{1,2})?\%?$", "Введенное число не является процентом");
		}

		public virtual void ValidatePercent(Control ctl, decimal minValue, decimal maxValue)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;
			// If conrol contains empty string, do not check the value
			if (ctl.Text == string.Empty)
				return;
			Regex re = new Regex(@"^\d{1,4}(\,\d{1,2})?\%?$");
			if (!re.IsMatch(ctl.Text))
			{
				MarkError(ctl, "Введенное число не является процентом");
				return;
			}
			decimal cc;
			try 
			{
				// The format has already matched the regex above, so this catch handles only
				// failures inside StringUtil.ParsePercent.
				cc = StringUtil.ParsePercent(ctl.Text);
			}	
			catch
			{
				MarkError(ctl, "Введенное число не является процентом");
				return;
			}
			if ((minValue != Decimal.MinValue && cc < minValue) ||
				(maxValue != Decimal.MaxValue && cc > maxValue))
			{
				String msg = String.Empty;
				if (minValue != Decimal.MinValue && maxValue != Decimal.MaxValue)
					msg = String.Format("Значение поля должно быть между {0} .. {1}", minValue, maxValue);
				else if (minValue != Decimal.MinValue)
					msg = String.Format("Слишком маленькое значение. Значение должно быть больше или равно {0}", minValue);
				else if (maxValue != Decimal.MaxValue)
					msg = String.Format("Слишком большое значение. Значение должно быть меньше или равно {0}", maxValue);
				MarkError(ctl, msg);
			}
		}

		public virtual void ValidateCurrency(Control ctl)
		{
			ValidateCurrency(ctl, double.MinValue, double.MaxValue);
		}

		public virtual void ValidateCurrencyEnglish(Control ctl)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;
			// If conrol contains empty string, do not check the value
			if (ctl.Text == string.Empty)
				return;
			if(!StringUtil.IsCurrency(ctl.Text))
				MarkError(ctl, "Entry isn`t a currency");
		}


		public virtual void ValidateCurrency(Control ctl, double minValue, double maxValue)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;
			// If conrol contains empty string, do not check the value
			if (ctl.Text == string.Empty)
				return;
			
			if(!StringUtil.IsCurrency(ctl.Text))
			{
				MarkError(ctl, "Введенное значение не является суммой");
				return;
			}

			double cc;
			try 
			{
				cc = (double) StringUtil.ParseCurrency(ctl.Text);
			}	
			catch
			{
				MarkError(ctl, "Введенное значение не является суммой");
				return;
			}
			// Values above 999999999999.99 in magnitude are rejected before the fraction check and
			// before the min and max bounds.
			if (Math.Abs(cc) >  (double) 999999999999.99)
			{
				MarkError(ctl, "Введенное значение слишком мало или слишком велико");
				return;
			}
			decimal d = (decimal)cc;
			// For 12.345 the fraction is 0.345; times 100 gives 34.5, which leaves 0.5 after
			// flooring and is rejected as more than two decimals.
			decimal fraction = Math.Abs(d) - (decimal)Math.Floor((double)Math.Abs(d));
 
			if (fraction * 100 - (decimal)Math.Floor((double)(fraction * 100)) > 0)
			{
				MarkError(ctl, "Введенное значение не является суммой");
				return;
			}
			if (((minValue != Double.MinValue) && (cc < minValue)) ||
				((maxValue != Double.MaxValue) && (cc > maxValue)))
			{
				String msg = String.Empty;
				if (minValue != Double.MinValue && maxValue != Double.MaxValue)
					msg = String.Format("Значение поля должно быть между {0} .. {1}", 
						StringUtil.FormatCurrency(minValue), StringUtil.FormatCurrency(maxValue));
				else if (minValue != Double.MinValue)
					msg = String.Format("Слишком маленькое значение. Значение должно быть больше или равно {0}", 
						StringUtil.FormatCurrency(minValue));
				else if (maxValue != Double.MaxValue)
					msg = String.Format("Слишком большое значение. Значение должно быть меньше или равно {0}", 
						StringUtil.FormatCurrency(maxValue));
				MarkError(ctl, msg);
			}
		}

		public virtual void ValidateDate(Control ctl)
		{
			// The default range is the SqlDateTime range, so accepted dates fit a SQL Server
			// datetime column.
			ValidateDate(ctl, System.Data.SqlTypes.SqlDateTime.MinValue.Value, System.Data.SqlTypes.SqlDateTime.MaxValue.Value);
		}

		public virtual void ValidateDate(Control ctl, DateTime minValue, DateTime maxValue)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;
			// If conrol contains empty string, do not check the value
			if (ctl.Text == string.Empty)
				return;
			DateTime dt;
			// Only FormatException is caught; any other exception from StringUtil.ParseDate
			// reaches the caller.
			try { dt = StringUtil.ParseDate(ctl.Text, false); }
			catch (FormatException) 
			{
				MarkError(ctl, "Неправильный формат даты — используйте формат ДД.ММ.ГГГГ или ДД.ММ.ГГ");
				return;
			}
			// DateTime.MinValue and MaxValue turn off each bound; the SqlDateTime defaults above
			// are real bounds and are checked.
			if ((minValue != DateTime.MinValue && dt < minValue) ||
				(maxValue != DateTime.MaxValue && dt > maxValue))
			{
				String msg = String.Empty;
				if (minValue != DateTime.MinValue && maxValue != DateTime.MaxValue)
					msg = String.Format("Значение поля должно быть между {0} .. {1}", StringUtil.FormatDate(minValue), StringUtil.FormatDate(maxValue));
				else if (minValue != DateTime.MinValue)
					msg = String.Format("Слишком маленькое значение. Значение должно быть больше или равно {0}", StringUtil.FormatDate(minValue));
				else if (maxValue != DateTime.MaxValue)
					msg = String.Format("Слишком большое значение. Значение должно быть меньше или равно {0}", StringUtil.FormatDate(maxValue));
				MarkError(ctl, msg);
			}
		}

		/// <summary>
		/// Compares the start date and the end date to confirm that end date is later than the start date.
		/// </summary>
		public virtual void ValidateCompareDate(Control start, Control finish, string message)
		{
			if (!_validationEnabled)
				return;
			if (!start.Enabled)
				return;
			if (!finish.Enabled)
				return;
			if(start.Text == null || start.Text.Length==0)
				return;
			if(finish.Text == null || finish.Text.Length==0)
				return;

			// If either text is not a date nothing is marked here; the format is left to
			// ValidateDate on each field.
			if(StringUtil.IsDate(start.Text) && StringUtil.IsDate(finish.Text))
			{
				DateTime dt_start = DateTime.Parse(start.Text);
				DateTime dt_finish = DateTime.Parse(finish.Text);
				// Equal dates are an error too, so the finish must be strictly later than the
				// start; both controls get the same message.
				if(dt_start >= dt_finish)
				{
					MarkError(start, message);
					MarkError(finish, message);
				}
			}
		}

		public virtual void ValidateTime(Control ctl)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;
			// If conrol contains empty string, do not check the value
			if (ctl.Text == string.Empty)
				return;
			// StringUtil.IsDate decides what passes; the error text shows the current time in the
			// current culture's short time pattern as a sample.
			if(StringUtil.IsDate(ctl.Text))
				return;
			MarkError(ctl,
				string.Format("Неправильный формат времени — используйте формат {0} ({1})",
				DateTime.Now.ToShortTimeString(), Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortTimePattern));
		}

		public virtual void ValidatePhone(Control ctl)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;
			// If conrol contains empty string, do not check the value
			if (ctl.Text == string.Empty)
				return;
			// There are no anchors, so any text that contains a ddd-dddd run passes, whatever
			// comes around it.
			Regex re = new Regex(@"((\(\d{3}\) ?)|(\d{3}-))?\d{3}-\d{4}");
			if (re.IsMatch(ctl.Text))
				return;
			MarkError(ctl, "Неправильный формат телефонного номера");
		}

		public virtual void ValidateINN(Control ctl)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;
			// If conrol contains empty string, do not check the value
			if (ctl.Text == string.Empty)
				return;
			// Ten digits, F plus ten digits, or twelve digits; the F prefix is stripped before the
			// checksum.
			Regex re = new Regex(@"(^\d{10}$)|(^F\d{10}$)|(^\d{12}$)");
			if (!re.IsMatch(ctl.Text))
			{
				MarkError(ctl, "Неправильный формат ИНН - введите 10 или 12 цифр");
				return;
			}
			string inn = ctl.Text;
			if (inn.StartsWith("F"))
				inn = StringUtil.Mid(inn, 2);
			int t;
			// 10 цифр для юрЛица
			if (inn.Length == 10)
			{
				int[] arr = new int[] { 2, 4, 10, 3, 5, 9, 4, 6, 8 };
				t = 0;
				for (int i = 1; i <= 9; i++)
					t += int.Parse (StringUtil.Mid(inn, i, 1)) * arr[i-1];
				// Weighted sum mod 11, then mod 10, so a remainder of 10 gives check digit 0.
				t = t % 11 % 10;
				if (t.ToString () != StringUtil.Right(inn, 1))
				{
					MarkError(ctl, "Неправильный формат ИНН - контрольное число неверно");
					return;
				}
			}
			// 12 цифр для физЛица
			else if (inn.Length == 12)
			{
				// A twelve-digit number has two check digits: the eleventh is checked from the
				// first ten digits, the twelfth from the first eleven.
				int[] arr1 = new int[] {7, 2, 4, 10, 3, 5, 9, 4, 6, 8};
				t = 0;
				for(int i=1; i<=10; i++)
					t += int.Parse(StringUtil.Mid(inn, i, 1)) * arr1[i-1];
				t = t % 11 % 10;
				if (t.ToString() != StringUtil.Mid(inn,11,1))
				{
					MarkError(ctl, "Неправильный формат ИНН - контрольное число неверно");
					return;
				}
				int[] arr2 = new int[] {3, 7, 2, 4, 10, 3, 5, 9, 4, 6, 8};
				t = 0;
				for(int i=1; i<=11; i++)
					t += int.Parse(StringUtil.Mid(inn, i, 1)) * arr2[i-1];
				t = t % 11 % 10;
				if (t.ToString() != StringUtil.Right(inn, 1))
				{
					MarkError(ctl, "Неправильный формат ИНН - контрольное число неверно");
					return;
				}
			}
		}

		public virtual void ValidateSNILS(Control ctl)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;
			// If conrol contains empty string, do not check the value
			if (ctl.Text == string.Empty)
				return;
			string snils = ctl.Text;
			Regex re = new Regex(@"(^\d{11}$)|(^\d{3}-\d{3}-\d{3} \d{2}$)");
			if (!re.IsMatch(snils))
			{
				MarkError(ctl, "Неправильный формат СНИЛС ПФР");
				return;
			}
			// Only the dashed form is longer than 11 characters; removing dashes and the space
			// leaves the eleven digits.
			if (snils.Length > 11)
				snils = snils.Replace("-", "").Replace(" ", "");
			// Numbers up to 1001998 skip the checksum and are accepted on format alone.
			if (long.Parse(snils) > 1001998)
			{
				int k = snils.Length-2;
				int n = StringUtil.ParseInt(StringUtil.Right(snils, 2));
				snils = StringUtil.Left(snils, k);
				int w = 0;
				// Digits are weighted 1, 2, 3 from the right of the nine-digit body; the sum mod
				// 101 is compared with the last two digits, and 100 counts as 0.
				for (int i = 1; i <= k; i++)
					w += i * StringUtil.ParseInt(snils.Substring(k - i, 1));
				w = w % 101;
				w = w == 100 ? 0 : w;
				if (w != n)
					MarkError (ctl, "Неверный СНИЛС ПФР");
			}
		}

		public virtual void ValidateOGRN(Control ctl)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;
			// If conrol contains empty string, do not check the value
			if (ctl.Text == string.Empty)
				return;
			Regex re = new Regex(@"^\d{13}$");
			if (!re.IsMatch(ctl.Text))
			{
				MarkError(ctl, "Неправильный формат ОГРН - введите 13 цифр");
				return;
			}
			string ogrn = ctl.Text;
			long ogrnval = long.Parse(StringUtil.Left(ogrn, 12));
			// The first 12 digits fit in a long; the remainder mod 11, then mod 10, must equal the
			// thirteenth digit.
			int k = (int)(ogrnval % 11);
			k = k % 10;
			if (int.Parse(StringUtil.Right(ogrn, 1)) != k)
			{
				MarkError(ctl, "Неправильный ОГРН - контрольное число неверно");
			}
		}

		public virtual void ValidatePostIndex(Control ctl)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;		
			string strExpression = @"^\d{6}$";
				//based on static field
			if(ValidationContext.m_StaticPostIndexMinCountDigits>=0 && ValidationContext.m_StaticPostIndexMinCountDigits<=6)
				strExpression = @"^\d{"+m_StaticPostIndexMinCountDigits+",6}$";
			
			ValidateRegEx(
				ctl, strExpression, "Введенное значение не является почтовым индексом");
		}

		public virtual void ValidateBankAccount(Control ctl)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;		
			ValidateRegEx(ctl, @"^\d{20}$", "Введенное значение не является номером банковского счета");
		}

		public virtual void ValidatePassportSeries(Control ctl)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;		
			ValidateRegEx(ctl, @"^\d{4}$", "Введенное значение не является серией паспорта — используйте формат 1234");
		}

		public virtual void ValidatePassportNumber(Control ctl)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;		
			ValidateRegEx(ctl, @"^\d{6}$", "Введенное значение не является номером паспорта — используйте формат 123456");
		}

		public virtual void ValidateFileNameEnglish(Control ctl,string filename)
		{
			// Do nothing if not initialized
			if (!_validationEnabled)
				return;
			// Do nothing if control is not enabled
			if (!ctl.Enabled)
				return;		
			if(!File.Exists(filename))
				MarkError(ctl, "File doesn`t exist.");
		}
	}
}
