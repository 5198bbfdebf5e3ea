/*
 * Holds three time limits for token sessions: maximum token age, maximum time to decrypt and
 * maximum idle time, defaulting to 8 hours, 5 minutes and 30 minutes. The interface sees them as
 * TimeSpan through explicit members, while the public properties expose them as tick counts, and
 * ReadStandardAppSettings can override them from application settings.
 */
using System;
using NORROTO.Kernel;
using System.Configuration;
using System.Collections.Specialized;
using System.IO;

namespace NORROTO
{
    /// <summary>
    /// параметры, которыми можно настроить политику работы с сессионным временем при работе с токеном
    /// </summary>
    [Serializable]
    public class TokenSessionTimeUsingPolicy : ITokenSessionTimeUsingPolicy
    {
        /// <summary>
        /// максимальное время жизни токена
        /// </summary>
        TimeSpan m_MaxTokenAge = new TimeSpan(8, 0, 0); // 8 часов

        /// <summary>
        /// максимальное время на расшифровку токена
        /// Если расшифровка задерживается иногда при большой нагрузке по
        /// резервному копированию - время задержки может быть увеличено
        /// </summary>
        TimeSpan m_MaxTimeToDecrypt = new TimeSpan(0, 5, 0); // 5 минут

        /// <summary>
        /// максимальные время жизни токена без обращения
        /// </summary>
        TimeSpan m_MaxIdleTime = new TimeSpan(0, 30, 0); // 30 минут

        TimeSpan ITokenSessionTimeUsingPolicy.MaxTokenAge
        {
            get
            {
                return m_MaxTokenAge;
            }
        }

        TimeSpan ITokenSessionTimeUsingPolicy.MaxTimeToDecrypt
        {
            get
            {
                return m_MaxTimeToDecrypt;
            }
        }

        TimeSpan ITokenSessionTimeUsingPolicy.MaxIdleTime
        {
            get
            {
                return m_MaxIdleTime;
            }
        }

        /// <inheritdoc />
        public long MaxTokenAge
        {
            // Ticks are 100-nanosecond units: the 30-minute idle default reads as 18,000,000,000,
            // and setting 600,000,000 gives one minute.
            get
            {
                return m_MaxTokenAge.Ticks;
            }
            set
            {
                m_MaxTokenAge = new TimeSpan(value);
            }
        }

        /// <inheritdoc />
        public long MaxTimeToDecrypt
        {
            get
            {
                return m_MaxTimeToDecrypt.Ticks;
            }
            set
            {
                m_MaxTimeToDecrypt = new TimeSpan(value);
            }
        }

        /// <inheritdoc />
        public long MaxIdleTime
        {
            get
            {
                return m_MaxIdleTime.Ticks;
            }
            set
            {
                m_MaxIdleTime = new TimeSpan(value);
            }
        }


        /// <inheritdoc />
        public void ReadStandardAppSettings()
        {
            NameValueCollection appsets = ConfigurationManager.AppSettings;
            TimeSpan r;
            // TryParse fails on null, so a missing key leaves the current value; a value such as
            // "01:30:00" sets 1.5 hours, and an unparsable one is ignored without error.
            if (TimeSpan.TryParse(appsets["token.max.age"], out r)) { m_MaxTokenAge = r; }
            if (TimeSpan.TryParse(appsets["token.max.to_decypt"], out r)) { m_MaxTimeToDecrypt = r; }
            if (TimeSpan.TryParse(appsets["token.max.idle"], out r)) { m_MaxIdleTime = r; }
        }

        /// <inheritdoc />
        public void WriteReadable(TextWriter writer)
        {
            // Each limit is printed in TimeSpan's default format, for example "08:00:00", followed
            // by a '#' note.
            writer.WriteLine("# TokenSessionTimeUsingPolicy:");
            writer.WriteLine("  MaxTokenAge:{0} # максимальное время жизни токена", m_MaxTokenAge);            
            writer.WriteLine("  MaxTimeToDecrypt:{0} # максимальное время на расшифровку токена", m_MaxTimeToDecrypt);
            writer.WriteLine("  MaxIdleTime:{0} # максимальное время простоя токена", m_MaxIdleTime);
        }

        
    }

    
}
