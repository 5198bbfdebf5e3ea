/*
 * Default IView: every lifecycle hook is empty and the Accept and Cancel buttons are null, so a
 * view overrides only what it needs. LayoutBase calls these hooks by name through reflection.
 */
using System;
using System.Windows.Forms;

namespace GALRIRIX.UIProcess
{
	/// <summary>
	/// Pure virtual implementation of the IView interface.
	/// </summary>
	public class ViewBase : UserControl, IView
	{
        #region Protected Variables

        private IController controller;

		#endregion

		#region Constructors & Destructor

		public ViewBase()
		{

		}

        private void InitializeComponent()
        {
            this.Name = "ViewBase";
        }
		#endregion

      #region IView Members

        public virtual void InitView()
        {
        }

        public virtual bool DataSave()
        {
            // SimpleLayout calls this when its form closes with OK, so a view shown there must
            // override it.
            throw new System.NotImplementedException();
        }

        public virtual void FinalizeView()
        {
        }

        public virtual void StartView()
        {
        }

        public virtual void FinishView()
        {
        }

        public virtual void DataLoad()
        {
        }

        /// <summary>
        /// LayoutBase sets this before calling InitView.
        /// </summary>
        public IController Controller
        {
            get 
            {
                return controller;
            }
            set
            {
                controller = value;
            }
        }

        public virtual Button AcceptButton
        {
            get { return null; }
        }

        public virtual Button CancelButton
        {
            get { return null; }
        }

        #endregion
	}
}
