using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.Reflection;
using System.Diagnostics;

using Microsoft.Win32;
using System.Management;

using log4net;

namespace NORROTO.ActiveX {
    /// <summary>
    /// Класс-помощник для диагностического логгирования
    /// (Как внутренне так и внешне)
    /// </summary>
    public class TraceHelper {

        #region Константы - пути в реестре  ==============================================

        /// <summary>
        /// Отсносительный путь до корневой ветки параметров Internet Explorer
        /// пользователя текущего сеанса - "Software\Microsoft\Windows\CurrentVersion\Internet Settings\"
        /// </summary>
        private const string txtRegIESettingsRoot = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\";

        /// <summary>
        /// Относительный путь до корневой ветки зон доверенных сайтов для сессии пользователя
        /// "Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Domains\"
        /// </summary>
        private const string txtRegIESettingsDomains = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Domains\";

        /// <summary>
        /// В ветке <see cref="txtRegIESettingsDomains"/> находится определенный набор
        /// зон для индивидуальных доменов либо групп доменов, расположенных в ветке, например,
        /// для зоны доверенных сайтов → trusted.
        /// Ключ зоны доверенных сайтов для текущего пользователя и всех пользователей -
        /// Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\2
        /// </summary>
        private const string txtRegIESettingsTrustedZone =
            @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\" +
            @"Zones\2";

        #endregion

        // ----------------------------------------------------------------------------------------
        #region Вывод информации о основных настройках Internet Explorer-а (раздел ZoneMap).

        private static ILog log = LogManager.GetLogger(typeof(TraceHelper));

        /// <summary>
        /// Массив доменовов для запроса
        /// </summary>
        private static string[] domains = new string[] {
            "vendor.example",
            "demo.vendor.example"
        };

        /// <summary>
        /// Вывод информации для описанного ключа
        /// </summary>
        /// <param name="writer">куда выводим</param>
        /// <param name="domain">корневое имя домена</param>
        /// <param name="k">ключ героя повествования</param>
        private static void TraceDomainSettings(TextWriter writer, string domain, RegistryKey k) {

            // Each value under a domain key is one value name, usually a protocol such as http or
            // *, mapped to a zone number. Each is written on its own line with the name in quotes.
            foreach (string key_field_name in k.GetValueNames()) {

                writer.Write("    \"");
                writer.Write(key_field_name);
                writer.Write("\" : ");

                // Values are converted with ToString. For a DWORD this gives the plain number. For
                // a REG_BINARY or REG_MULTI_SZ value it gives only the .NET type name, such as
                // "System.Byte[]".
                string vs = k.GetValue(key_field_name).ToString();
                // Zone number 2 is the same trusted zone whose settings are read from the Zones\2
                // key. The number is replaced by text so the report states the membership
                // directly. Any other zone number is printed as it stands.
                if (vs == "2") {
                    writer.Write(" in trusted zone");
                } else {
                    writer.Write(vs);
                }

                // This ends the line for one value, so each value name takes exactly one line.
                writer.WriteLine();
            }

            // рекурсивный погружаемся в субдомены
            foreach (string subdomain in k.GetSubKeyNames()) {
                // The name shown is the subkey name put in front of the domain passed in. For
                // subkey "demo" under root "vendor.example" this prints "demo.vendor.example".
                string subdomain_of = subdomain + "." + domain;

                writer.Write("  domain \"");
                writer.Write(subdomain_of);
                writer.Write("\": ");

                // The subkey name came from GetSubKeyNames a moment ago, but it can still fail to
                // open. In that case OpenSubKey returns null, and the entry is reported as absent
                // rather than skipped.
                using (RegistryKey k_subdomain = k.OpenSubKey(subdomain)) {
                    if (k_subdomain == null) {
                        // "absent" is written without a line break. The WriteLine after the using
                        // block ends the line, so absent and present entries end the same way.
                        writer.Write("absent");
                    } else {
                        writer.WriteLine("present..");

                        // Recursion goes down the whole ZoneMap subtree of the domain. Its depth
                        // is bounded only by how deep the registry keys are nested.
                        TraceDomainSettings(writer, domain, k_subdomain);
                    }
                }
                
                // A blank line separates each subdomain block from the next.
                writer.WriteLine();
            }

        }

        /// <summary>
        /// Вывод информации для описанного ключа и домена
        /// </summary>
        /// <param name="writer">куда выводим</param>
        /// <param name="domain">корневое имя домена</param>
        private static void TraceDomainSettings(TextWriter writer, string domain) {
            // записываем в записывающий

            writer.Write("  root domain \"");
            writer.Write(domain);
            writer.Write("\": ");

            // The key is opened read-only with ReadSubTree. Subkeys opened from it during the
            // recursion therefore never need write access. A missing domain key gives null, not an
            // exception.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(txtRegIESettingsDomains + domain, RegistryKeyPermissionCheck.ReadSubTree)) {
                if (key == null) {
                    writer.Write("absent");
                } else {
                    writer.WriteLine("present..");

                    // The root call passes its own domain name. This name is the suffix used to
                    // build every subdomain label below it.
                    TraceDomainSettings(writer, domain, key);
                }
            }

            // This line ends either the "absent" text or the block for a present domain, so each
            // root domain ends with a line break.
            writer.WriteLine();
        }

        /// <summary>
        /// Вывод информации о конфигурации зон для всех 
        /// заранее известных доменов в <see cref="domains"/>
        /// </summary>
        /// <param name="writer"></param>
        private static void TraceDomainsSettings(TextWriter writer) {
            // заполняем writer данными конфигурации состояния доменов        
            foreach (string domain in domains) {
                // Only the domains in the fixed list are examined. Other ZoneMap entries on the
                // machine are not reported.
                TraceDomainSettings(writer, domain);
            }
        }

        #endregion

        // ----------------------------------------------------------------------------------------
        #region Вывод информации о настройках ActiveX пользователя (зона безопасности trusted).

        static Dictionary<string, string> _SecurityParamDescriptions = null;
        private static Dictionary<string, string> SecurityParamDescriptions {
            get {
                // The table is built lazily on first use and cached in the static field. No lock
                // is taken, so two threads using it for the first time at once could each build a
                // table.
                if (_SecurityParamDescriptions == null) {

                    _SecurityParamDescriptions = new Dictionary<string, string>();
                    // Each line of txtZoneSecurityParams gives one entry. The first four
                    // characters are the option ID, for example "1201". The text after them is its
                    // description.
                    foreach (string line in txtZoneSecurityParams.Split('\n')) {

                        // Lines are trimmed of spaces and CR/LF so that CRLF line endings in the
                        // source do not leave a '\r' in the key or the description.
                        string line_trim = line.Trim(' ', '\r', '\n');
                        // A line must be longer than 4 characters to hold an ID and some text.
                        // Blank lines, including the leading empty line of the constant, are
                        // skipped.
                        if (!string.IsNullOrEmpty(line_trim) && line_trim.Length > 4) {
                            // The description starts at index 5 and is trimmed again. This handles
                            // both "1001     text" and "2103    text", which have different
                            // numbers of spaces. A duplicate ID in the constant would make Add
                            // throw on first use.
                            _SecurityParamDescriptions.Add(line_trim.Substring(0, 4), line_trim.Substring(5).Trim());
                        }
                    }

                }
                // Every later call returns the same cached dictionary.
                return _SecurityParamDescriptions;
            }
        }

        /// <summary>
        /// Запись в пишущего одного описания - условно положительного,
        /// отрицательного или ноль-условного
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="security_key"></param>
        private static void TraceZoneSettings(TextWriter writer, RegistryKey security_key) {

            // First pass: only value names that have no known description are listed here, as raw
            // name -> value. Described names are skipped and printed in the second pass.
            foreach (string key_field_name in security_key.GetValueNames()) {

                string key_comment;
                if (SecurityParamDescriptions.TryGetValue(key_field_name, out key_comment)) {
                    continue;
                }

                // The value is read again by name. It is converted with ToString just as in the
                // domain listing.
                string value_content = security_key.GetValue(key_field_name).ToString();

                writer.Write("    \"");
                writer.Write(key_field_name);
                writer.Write("\" -> ");
                writer.Write("\"");
                writer.Write(value_content);
                writer.Write("\"");

                writer.WriteLine();
            }

            // A blank line separates the undescribed values from the described ones.
            writer.WriteLine();
            // Second pass: only value names found in the description table are listed. They are
            // printed value-first so the short values line up in a column.
            foreach (string key_field_name in security_key.GetValueNames()) {

                string key_comment;
                // This check is the inverse of the first pass. Together the two passes print every
                // value name exactly once.
                if (!SecurityParamDescriptions.TryGetValue(key_field_name, out key_comment)) {
                    continue;
                }

                string value_content = security_key.GetValue(key_field_name).ToString();

                writer.Write("    \"");
                // The value and its closing quote are padded to 8 characters so the arrows line
                // up. For example, "3" becomes `3"` followed by six spaces. Longer values simply
                // push the arrow to the right.
                writer.Write((value_content + "\"").PadRight(8, ' '));
                writer.Write("<- ");

                writer.Write("\"");
                writer.Write(key_field_name);
                writer.Write("\"");

                writer.Write(" (");
                // The description is printed in parentheses. It comes from the Russian table
                // without translation.
                writer.Write(key_comment);
                writer.Write(")");

                writer.WriteLine();
            }
        }

        #endregion

        // ----------------------------------------------------------------------------------------
        #region размещение всех вышеперечисленных в получающем пишущем

        /// <summary>
        /// Заполнение получающего пишущегона выходе информацию
        /// о настройках ключей реестра, признаках доверия, зонах безопасности, маршрутах
        /// и прочих особенностях, имеющих отношение к конфигурации Internet Explorer-а
        /// </summary>
        /// <param name="writer"></param>
        public static void WriteIEInfo(TextWriter writer) {
            // The braces in the debug messages mark entry to and exit from the method in the
            // log4net output.
            log.Debug(@"WriteIEInfo {");

            writer.WriteLine("Internet explorer info:");
            writer.WriteLine();

            // Domain membership comes first, then the zone settings for the user and for the
            // machine, then the machine-only policy flag. The report follows that order.
            TraceDomainsSettings(writer);

            writer.WriteLine();
            writer.WriteLine("  security settings for trusted zone of CurrentUser:");
            // The trusted zone key is read for the current user and then for the local machine.
            // Both are opened read-only.
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(txtRegIESettingsTrustedZone, RegistryKeyPermissionCheck.ReadSubTree)) {
                if (k == null) {
                    writer.WriteLine("    absent");
                } else {
                    TraceZoneSettings(writer, k);
                }
            }

            writer.WriteLine();
            writer.WriteLine("  security settings for trusted zone of LocalMachine:");
            using (RegistryKey k = Registry.LocalMachine.OpenSubKey(txtRegIESettingsTrustedZone, RegistryKeyPermissionCheck.ReadSubTree)) {
                if (k == null) {
                    writer.WriteLine("    absent");
                } else {
                    TraceZoneSettings(writer, k);
                }
            }

            // The HKLM-only policy flag decides whether the per-user zone settings printed above
            // take effect. It is therefore reported right after them.
            Find_Security_HKLM_only(writer);

            log.Debug(@"WriteIEInfo }");
        }

        /// <summary>
        /// Запись в пишущего пары "имя параметра" = "значение параметра"
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public static void WriteParamValue(TextWriter writer, string name, string value) {
            writer.Write(name);
            writer.Write(" = \"");
            writer.Write(value);
            writer.WriteLine("\"");
        }

        /// <summary>
        /// Значение статического свойства типа в виде строки ("null" при ошибке)
        /// </summary>
        /// <param name="t">тип</param>
        /// <param name="name">имя свойства</param>
        private static string GetStaticProperty(Type t, string name) {
            try {
                // The property is looked up by name through reflection. If the property does not
                // exist, GetProperty returns null and the call throws, which the catch turns into
                // "null". For a static property the target argument is ignored.
                return t.GetProperty(name).GetValue(name, null).ToString();
            } catch {
                // Any failure, including a null property value, is reported as the text "null" so
                // one missing item never stops the report.
                return "null";
            }
        }

        /// <summary>
        /// Запись в пишущего информацию о запущенной среде выполнения
        /// (операционной системе, конфигурации сервера, настройках окружения и др.)
        /// </summary>
        /// <param name="writer">пишущий</param>
        public static void WriteEnvironmentInfo(TextWriter writer) {
            log.Debug(@"WriteEnvironmentInfo {");

            writer.WriteLine("Environment:");
            WriteParamValue(writer, "  OSVersion", Environment.OSVersion.ToString());
            // These two properties are read by reflection rather than directly. The report then
            // still prints "null" if the runtime lacks them.
            WriteParamValue(writer, "  Is64BitOperatingSystem ", GetStaticProperty(typeof(Environment), @"Is64BitOperatingSystem"));
            WriteParamValue(writer, "  Is64BitProcess ", GetStaticProperty(typeof(Environment), @"Is64BitProcess"));
            WriteParamValue(writer, "  HasShutdownStarted", Environment.HasShutdownStarted.ToString());

            WriteParamValue(writer, "  MachineName", Environment.MachineName.ToString());
            // Control characters are escaped so the platform line ending shows as "\r\n" text
            // instead of breaking the report line.
            WriteParamValue(writer, "  NewLine", Environment.NewLine.ToString().Replace("\n", "\\n").Replace("\t", "\\t").Replace("\r", "\\r"));
            WriteParamValue(writer, "  ProcessorCount", Environment.ProcessorCount.ToString());
            WriteParamValue(writer, "  UserDomainName", Environment.UserDomainName.ToString());
            WriteParamValue(writer, "  UserInteractive", Environment.UserInteractive.ToString());
            WriteParamValue(writer, "  UserName", Environment.UserName.ToString());
            WriteParamValue(writer, "  Version", Environment.Version.ToString());

            // If the variable is not set, GetEnvironmentVariable returns null and an empty value
            // is printed between the quotes.
            WriteParamValue(writer, "  var(PROCESSOR_IDENTIFIER)", Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER"));

            writer.WriteLine();

            log.Debug(@"WriteEnvironmentInfo }");
        }

        /// <summary>
        /// Версия браузера Internet Explorer
        /// </summary>
        /// <returns></returns>
        private static string getIEVerison() {
            try {
                // A missing Internet Explorer key makes OpenSubKey return null. The resulting
                // exception is caught and reported as "null".
                return Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer").GetValue("Version").ToString();
            } catch {
                return "null";
            }
        }

        /// <summary>
        /// File version of the executing assembly
        /// </summary>
        /// <returns></returns>
        public static string GetAssemblyVersion() {
            // FileVersion comes from the Win32 version resource of the assembly file. It may
            // differ from the assembly's version attribute.
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
        }

        /// <summary>
        /// Запись в пишущего версию сборки
        /// </summary>
        /// <param name="writer">пишущий</param>
        public static void WriteAssemblyVersion(TextWriter writer) {
            WriteParamValue(writer, "AssemblyVersion", GetAssemblyVersion());
        }

        /// <summary>
        /// Запись в пишущего всей информации о
        /// запущенной среде выполнения, конфигурации пользователей, настройках ОС и прочих
        /// сведений об окружении и факторах, которые сопутствуют сборке технической диагностической документации
        /// </summary>
        /// <param name="writer">пишущий</param>
        public static void WriteSystemInfo(TextWriter writer) {
            log.Debug(@"WriteSystemInfo {");

            // Версия самого CPWAX.dll
            WriteParamValue(writer, @"ActiveX version", "2.4");
            writer.WriteLine();
            // Версия AssemblyVersion
            WriteAssemblyVersion(writer);
            writer.WriteLine();

            // Processor and memory text come from SystemInfo, which sits outside this class.
            WriteParamValue(writer, @"Processor", SystemInfo.GetProcessorInfo());
            WriteParamValue(writer, @"Memory", SystemInfo.GetMemoryInfo());
            writer.WriteLine();

            WriteEnvironmentInfo(writer);

            WriteParamValue(writer, "IE version", getIEVerison());
            writer.WriteLine();

            // The Internet Explorer section comes last. It ends with a Flush inside
            // Find_Security_HKLM_only.
            WriteIEInfo(writer);

            log.Debug(@"WriteSystemInfo }");
        }

        /// <summary>
        /// Выполняется поиск "Security_HKLM_only" по параметрам реестра
        /// </summary>
        /// <param name="writer"></param>
        private static void Find_Security_HKLM_only(TextWriter writer) {

            // Only the machine policy key is consulted, because the flag is defined for HKLM only.
            Find_Security_HKLM_only(
                @"SOFTWARE\Policies\Microsoft\Windows\CurrentVersion\Internet Settings",
                Registry.LocalMachine,
                writer);
        }
        /// <summary>
        /// Security_HKLM_only : DWORD
        /// 
        /// Если параметр "Security_HKLM_only" в разделе "HKEY_LOCAL_MACHINE\SOFTWARE\Policies\
        /// Microsoft\Windows\CurrentVersion\Internet Settings" остутствует или установлен в "0",
        /// целевым персонально - для текущего пользователя, загружаются по указанному URI.
        /// 
        /// Если параметр "Security_HKLM_only" в разделе "HKEY_LOCAL_MACHINE\SOFTWARE\Policies\
        /// Microsoft\Windows\CurrentVersion\Internet Settings" установлен в "1", значения
        /// находящегося в разделе "HKEY_CURRENT_USER\Software\Microsoft\Windows\
        /// CurrentVersion\Internet Settings" INSTALL URI(в файле установочных атрибутов – раздел OsSpecific) заменяется на NULL.
        /// </summary>
        /// <param name="parent_key"></param>
        /// <param name="reg_key"></param>
        /// <param name="writer"></param>
        private static void Find_Security_HKLM_only(string parent_key, RegistryKey reg_key, TextWriter writer) {

            // A missing policy key is normal on machines without such a policy. It is reported as
            // text rather than treated as an error.
            using (RegistryKey policies = reg_key.OpenSubKey(parent_key, RegistryKeyPermissionCheck.ReadSubTree)) {

                writer.WriteLine();
                if (policies == null) {
                    // reg_key.ToString() prints the hive name, for example HKEY_LOCAL_MACHINE, so
                    // the message names the full location.
                    writer.WriteLine(string.Format(@"  can not open subkey ""{0}"" in ""{1}""", parent_key, reg_key.ToString()));
                } else {
                    string value_name = @"Security_HKLM_only";
                    // The ValueCount check avoids fetching the names when the key has no values. A
                    // key that has values but no flag is reported as not found.
                    bool contains = (policies.ValueCount > 0) && policies.GetValueNames().Contains(value_name);
                    if (!contains) {
                        writer.WriteLine(string.Format(@"  ""{0}"" is not found!", value_name));
                    } else {
                        // The raw object is formatted by string.Format. A DWORD prints as its
                        // number.
                        object value = policies.GetValue(value_name);
                        writer.WriteLine(string.Format(@"  ""{0}"" = ""{1}""", value_name, value));
                    }
                }

            }
            // The writer is flushed so the whole report reaches its target even if the caller does
            // not flush.
            writer.Flush();
        }
        #endregion

        #region Внутренние константы - тексты для корневых ключей (NO LOCALIZATION)
        //--------------------------------------------------------------------------------
        // секциия констант с описанием макета текста настроек в реестре
        // без локализации (как и все остальные тексты внутренней диагностики)

        #region список зон безопасности

        /// <summary>
        /// Параметр двоичным управления ActiveX параметры, которые позволяют
        /// включить или отключить различные функции Internet Explorer управления
        /// безопасностью.
        /// Параметр состоит из двух частей:
        /// Идентификатор опции: 4 символа
        /// Опция Значение: DWORD значение
        /// 
        /// 
        /// 1001     Элементы ActiveX и подключаемые модули: Загружать подписанные элементы ActiveX
        /// 1004     Элементы ActiveX и подключаемые модули: Загружать неподписанные элементы ActiveX
        /// 1200     Элементы ActiveX и подключаемые модули: Запускать элементы ActiveX и подключаемые модули
        /// 1201     Элементы ActiveX и подключаемые модули: Использование элементов ActiveX, не помеченных как безопасные для выполнения сценариев
        /// 1206     Прочее: Разрешить сценарии для элемента управления обозревателем Internet Explorer ^
        /// 1207     Зарезервировано #
        /// 1208     Элементы ActiveX и подключаемые модули: Разрешить запуск элементов управления ActiveX, которые не использовались ранее, без предупреждения ^
        /// 1209     Элементы ActiveX и подключаемые модули: Разрешить сценарии
        /// 120A     Элементы ActiveX и подключаемые модули: Элементы ActiveX и подключаемые модули: Переопределять ограничения ActiveX для веб-сайтов (на базе домена)
        /// 120B     Элементы управления ActiveX и подключаемые модули: Переопределять ограничения ActiveX для веб-сайтов (на базе домена)
        /// 1400     Выполнение сценариев: Активные сценарии
        /// 1402     Выполнение сценариев: Выполнять сценарии апплетов Java
        /// 1405     Элементы ActiveX и подключаемые модули: Выполнять сценарии элементов управления ActiveX, помеченных как безопасные
        /// 1406     Прочее: Доступ к источникам данных за пределами домена
        /// 1407     Выполнение сценариев: Разрешить программный доступ к буферу обмена 
        /// 1408     Зарезервировано #
        /// 1601     Прочее: Передача незашифрованных данных форм
        /// 1604     Загрузка: Загрузка шрифта
        /// 1605     Запускать программы Java #
        /// 1606     Прочее: Устойчивость данных пользователя ^
        /// 1607     Прочее: Переход между кадрами через разные домены
        /// 1608     Прочее: Разрешать META REFRESH * ^
        /// 1609     Прочее: Отображение разнородного содержимого *
        /// 160A     Прочее: Включать путь к локальной папке при загрузке файлов на сервер ^
        /// 1800     Прочее: Установка элементов рабочего стола
        /// 1802     Прочее: Перетаскивание или копирование и вставка файлов
        /// 1803     Загрузка: Загрузка файла ^
        /// 1804     Прочее: Запуск программ и файлов в окне IFRAME
        /// 1805      Запуск программ и файлов в окне веб-представления #
        /// 1806     Прочее: Запуск программ и небезопасных файлов
        /// 1807     Зарезервировано ** #
        /// 1808     Зарезервировано ** #
        /// 1809     Прочее: Использовать блокирование всплывающих окон ** ^
        /// 180A     Зарезервировано #
        /// 180B     Зарезервировано #
        /// 180C     Зарезервировано #
        /// 180D     Зарезервировано #
        /// 1A00     Проверка подлинности пользователя: Вход в систему
        /// 1A02     Разрешить использование постоянных файлов cookie, которые хранятся на компьютере #
        /// 1A03     Разрешить использование файлов cookie во время сеанса (не хранятся) #
        /// 1A04     Прочее: Не запрашивать сертификат клиента, когда он отсутствует или имеется только один * ^
        /// 1A05     Разрешить использование файлов cookie сторонних компаний *
        /// 1A06     Разрешить использование файлов cookie сторонних компаний во время сеанса *
        /// 1A10     Параметры конфиденциальности *
        /// 1C00     Разрешения Java #
        /// 1E05     Прочее: Разрешения для канала программного обеспечения
        /// 1F00     Зарезервировано ** #
        /// 2000     Элементы ActiveX и подключаемые модули: Поведение двоичного кода и сценариев
        /// 2001     Компоненты .NET Framework: Запуск компонентов, снабженных сертификатом Authenticode
        /// 2004     Компоненты .NET Framework: Запуск компонентов, не снабженных сертификатом Authenticode
        /// 2100     Прочее: Открывать файлы на основе содержимого, а не расширения имени файла  ** ^
        /// 2101     Прочее: Веб-узлы из зон Интернета с наименьшими правами могут открываться из этой зоны **
        /// 2102     Прочее: Разрешить запущенные сценарием окна без ограничений размеров и положения ** ^
        /// 2103    Выполнение сценариев: Разрешить сценарию обновлять строку состояния ^
        /// 2104     Прочее: Разрешить веб-узлам открывать окна без строки адреса или строки состояния ^
        /// 2105     Выполнение сценариев: Разрешить веб-узлам запрашивать информацию с помощью окон со сценариями ^
        /// 2200     Загрузка: Автоматически запрашивать загрузку файлов ** ^
        /// 2201     Элементы ActiveX и подключаемые модули: Автоматически запрашивать элементы управления ActiveX ** ^
        /// 2300     Прочее: Разрешать веб-страницам использовать ограниченные протоколы для активного содержимого **
        /// 2301     Прочее: Использовать фильтр фишинга ^
        /// 2400     .NET Framework: XAML-приложения обозревателя
        /// 2401     .NET Framework: XPS-документы
        /// 2402     .NET Framework: Свободный XAML
        /// 2500     Включить защищенный режим [параметр Windows Vista] #
        /// 2600     Разрешить установку .NET Framework ^
        /// </summary>
        private const string txtZoneSecurityParams =
    @"
1001     Элементы ActiveX и подключаемые модули: Загружать подписанные элементы ActiveX
1004     Элементы ActiveX и подключаемые модули: Загружать неподписанные элементы ActiveX
1200     Элементы ActiveX и подключаемые модули: Запускать элементы ActiveX и подключаемые модули
1201     Элементы ActiveX и подключаемые модули: Использование элементов ActiveX, не помеченных как безопасные для выполнения сценариев
1206     Прочее: Разрешить сценарии для элемента управления обозревателем Internet Explorer ^
1207     Зарезервировано #
1208     Элементы ActiveX и подключаемые модули: Разрешить запуск элементов управления ActiveX, которые не использовались ранее, без предупреждения ^
1209     Элементы ActiveX и подключаемые модули: Разрешить сценарии
120A     Элементы ActiveX и подключаемые модули: Элементы ActiveX и подключаемые модули: Переопределять ограничения ActiveX для веб-сайтов (на базе домена)
120B     Элементы управления ActiveX и подключаемые модули: Переопределять ограничения ActiveX для веб-сайтов (на базе домена)
1400     Выполнение сценариев: Активные сценарии
1402     Выполнение сценариев: Выполнять сценарии апплетов Java
1405     Элементы ActiveX и подключаемые модули: Выполнять сценарии элементов управления ActiveX, помеченных как безопасные
1406     Прочее: Доступ к источникам данных за пределами домена
1407     Выполнение сценариев: Разрешить программный доступ к буферу обмена
1408     Зарезервировано #
1601     Прочее: Передача незашифрованных данных форм
1604     Загрузка: Загрузка шрифта
1605     Запускать программы Java #
1606     Прочее: Устойчивость данных пользователя ^
1607     Прочее: Переход между кадрами через разные домены
1608     Прочее: Разрешать META REFRESH * ^
1609     Прочее: Отображение разнородного содержимого *
160A     Прочее: Включать путь к локальной папке при загрузке файлов на сервер ^
1800     Прочее: Установка элементов рабочего стола
1802     Прочее: Перетаскивание или копирование и вставка файлов
1803     Загрузка: Загрузка файла ^
1804     Прочее: Запуск программ и файлов в окне IFRAME
1805      Запуск программ и файлов в окне веб-представления #
1806     Прочее: Запуск программ и небезопасных файлов
1807     Зарезервировано ** #
1808     Зарезервировано ** #
1809     Прочее: Использовать блокирование всплывающих окон ** ^
180A     Зарезервировано #
180B     Зарезервировано #
180C     Зарезервировано #
180D     Зарезервировано #
1A00     Проверка подлинности пользователя: Вход в систему
1A02     Разрешить использование постоянных файлов cookie, которые хранятся на компьютере #
1A03     Разрешить использование файлов cookie во время сеанса (не хранятся) #
1A04     Прочее: Не запрашивать сертификат клиента, когда он отсутствует или имеется только один * ^
1A05     Разрешить использование файлов cookie сторонних компаний *
1A06     Разрешить использование файлов cookie сторонних компаний во время сеанса *
1A10     Параметры конфиденциальности *
1C00     Разрешения Java #
1E05     Прочее: Разрешения для канала программного обеспечения
1F00     Зарезервировано ** #
2000     Элементы ActiveX и подключаемые модули: Поведение двоичного кода и сценариев
2001     Компоненты .NET Framework: Запуск компонентов, снабженных сертификатом Authenticode
2004     Компоненты .NET Framework: Запуск компонентов, не снабженных сертификатом Authenticode
2100     Прочее: Открывать файлы на основе содержимого, а не расширения имени файла  ** ^
2101     Прочее: Веб-узлы из зон Интернета с наименьшими правами могут открываться из этой зоны **
2102     Прочее: Разрешить запущенные сценарием окна без ограничений размеров и положения ** ^
2103    Выполнение сценариев: Разрешить сценарию обновлять строку состояния ^
2104     Прочее: Разрешить веб-узлам открывать окна без строки адреса или строки состояния ^
2105     Выполнение сценариев: Разрешить веб-узлам запрашивать информацию с помощью окон со сценариями ^
2200     Загрузка: Автоматически запрашивать загрузку файлов ** ^
2201     Элементы ActiveX и подключаемые модули: Автоматически запрашивать элементы управления ActiveX ** ^
2300     Прочее: Разрешать веб-страницам использовать ограниченные протоколы для активного содержимого **
2301     Прочее: Использовать фильтр фишинга ^
2400     .NET Framework: XAML-приложения обозревателя
2401     .NET Framework: XPS-документы
2402     .NET Framework: Свободный XAML
2500     Включить защищенный режим [параметр Windows Vista] #
2600     Разрешить установку .NET Framework ^";

        #endregion

        #endregion
    }
}
