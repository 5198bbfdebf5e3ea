using NORROTO.Kernel;

namespace NORROTO
{

    /// <summary>
    /// Контроллер состояния для тестов
    /// </summary>
    public class StatefullTetstHome : TestTimeHome, IStatefullTetstHome
    {
        /// <summary>
        /// EnableGrants
        /// </summary>
        public bool EnableGrants { get; set; }

        /// <summary>
        /// LogReadEvents
        /// </summary>
        public bool LogReadEvents { get; set; }

        /// <summary>
        /// конструктор по умолчанию
        /// </summary>
        public StatefullTetstHome()
        {
            // Both flags start enabled; tests that need them off must clear them after
            // construction.
            EnableGrants = true;
            LogReadEvents = true;
        }
    }

    /// <summary>
    /// Прокси-класс для StatefullTetstHome: переадресовывает реализацию на указанный объект
    /// </summary>
    public class ProxyStatefullTetstHome : ProxyTestTimeHome, IStatefullTetstHome
    {
        /// <summary>
        /// главный под объект
        /// </summary>
        public IStatefullTetstHome m_InnerStatefullHome;

        /// <inheritdoc />
        public bool EnableGrants
        {
            // m_InnerStatefullHome is public and never assigned here, so every accessor throws
            // NullReferenceException until a caller sets it.
            get { return m_InnerStatefullHome.EnableGrants; }
            set { m_InnerStatefullHome.EnableGrants = value; }
        }

        /// <inheritdoc />
        public bool LogReadEvents
        {
            get { return m_InnerStatefullHome.LogReadEvents; }
            set { m_InnerStatefullHome.LogReadEvents = value; }
        }
    }
}
