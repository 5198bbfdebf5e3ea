using System;

using NORROTO;
using GALRIRIX.Common;
using GALRIRIX.UIProcess;
using Correspondence.Controllers;

namespace Correspondence.Views
{
	/// <summary>
	/// Базовое представление главного окна: навигатор страниц, контроллер и база данных.
	/// </summary>
	public class NORROTOBaseView : ViewBase
	{
		protected IHome _home;

		public NORROTOBaseView()
		{
			_home = NORROTO.NHiber.Home.Instance;
		}

		protected IPageNavigator PageNavigator
		{
			get { return Controller == null ? null : Controller.PageNavigator; }
		}

		protected NORROTOBaseController CPWroController
		{
			get { return Controller as NORROTOBaseController; }
		}

		/// <summary>
		/// Идёт ли синхронизация; если идёт, пользователь получает сообщение и действие не выполняется.
		/// </summary>
		protected bool CheckSynchronizationProcessRuning()
		{
			if (!SynchronizationHelper.Instance.ProcessRunning)
				return false;

			Alert.Info(this, "Выполняется синхронизация. Дождитесь её окончания.");
			return true;
		}
	}
}
