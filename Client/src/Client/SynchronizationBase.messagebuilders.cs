/*
 * Small IMessageBuilder types behind the Create*Message helpers: a fixed start text, a finish
 * summary built from copies of the counters, plain or formatted text, and a count whose noun form
 * depends on the number. Each builder stores its inputs in the constructor and returns text from
 * MessageText.
 */
using System.Text;
using GALRIRIX.Common;

namespace Client
{
    public abstract partial class SynchronizationBase
    {
        private class StartMessageBuilder: IMessageBuilder
        {
            public StartMessageBuilder()
            {
            }

            #region IMessageBuilder Members

            public string MessageText
            {
                get { return string.Format("Начинается чтение обновлений с сервера."); }
            }

            #endregion
        }

        /// <summary>
        /// Holds the counters as they were passed in, so the summary reflects the moment
        /// CreateFinishMessage ran.
        /// </summary>
        private class FinishMessageBuilder : IMessageBuilder
        {
            int m_ReadCount = 0;
            int m_AddCount = 0;
            int m_UpdateCount = 0;
            int m_SignCount = 0;

            public FinishMessageBuilder(int read_count, int add_count, int update_count, int sign_count)
            {
                m_ReadCount = read_count;
                m_AddCount = add_count;
                m_UpdateCount = update_count;
                m_SignCount = sign_count;
            }

            #region IMessageBuilder Members

            public string MessageText
            {
                get { 
                    return string.Format("Прочитано сообщений {0}, добавлено {1}, обновлено {2}, подписано документов {3} чтение закончено."
                        , m_ReadCount, m_AddCount, m_UpdateCount, m_SignCount); 
                }
            }

            #endregion
        }

        private class StringMessageBuilder : IMessageBuilder
        {
            string m_Mess;

            public StringMessageBuilder(string mess)
            {
                m_Mess = mess;
            }

            /// <summary>
            /// Formatting happens once, in the constructor; a format whose placeholders have no
            /// matching arguments throws there.
            /// </summary>
            public StringMessageBuilder(string format, params object[] args)
            {
                m_Mess = string.Format(format, args);
            }

            #region IMessageBuilder Members

            public string MessageText
            {
                get { return m_Mess; }
            }

            #endregion

        }

        /// <summary>
        /// Chooses one of three noun forms from the last digits of the count.
        /// </summary>
        public class InfoCountBuilder : IMessageBuilder
        {
            int count;
            string form1, form2, form5;

            public InfoCountBuilder(int count, string form1, string form2, string form5)
            {
                this.count = count;
                this.form1 = form1;
                this.form2 = form2;
                this.form5 = form5;
            }

            #region IMessageBuilder Members

            public string MessageText
            {
                get
                {
                    StringBuilder message = new StringBuilder();
                    message.Append("получили ");
                    message.Append(count.ToString());
                    message.Append(" ");
                    // Rules: 11 to 19 in the last two digits use form5; otherwise a last digit of
                    // 1 uses form1, 2 to 4 use form2, and anything else uses form5. Examples: 1
                    // and 21 give form1, 3 gives form2, and 12, 111, 25 and 0 give form5.
                    if ((count%100) >= 11 && (count%100) <= 19)
                    {
                        message.Append(form5);
                    }
                    else if (count%10 == 1)
                    {
                        message.Append(form1);
                    }
                    else if (count%10 >= 2 && count%10 <= 4)
                    {
                        message.Append(form2);
                    }
                    else
                    {
                        message.Append(form5);
                    }
                    return message.ToString();
                }
            }

            #endregion
        }
    }
}
