/*
 * Keeps several address editors in step through one shared FullDefAddressed buffer, with one
 * editor marked active. Switching ActiveControl saves the old active editor into the buffer and
 * then reloads every editor from it, so edits carry over. DataLoad fills the buffer from an
 * outside object and refreshes the editors. DataSave flushes the active editor and copies the
 * buffer out.
 */
using System.Windows.Forms;
using GALRIRIX.Economic.Subjects.UI;
using GALRIRIX.Economic.Subjects.Mock;

namespace GALRIRIX.Economic.Subjects.UI
{
    public class AddressControlsSwitcher
    {
        /*Означает например "зарегистрированный по месту жительства или пребывания" и "фактический адрес"*/
        IAddressesControl[] addressControls = null;
        IAddressesControl activeControl = null;
        FullDefAddressed addressBuffer = new FullDefAddressed();

        public IAddressesControl ActiveControl
        {
            get
            {
                return activeControl;
            }
            set
            {
                //2 сохраняю данные чтобы в следующий раз заполнить
                ActiveControlDataSaveToBuffer();
                activeControl = value;
                //1 читаю данные
                ControlsDataLoadFromBuffer();
            }
        }

        public void Bind(IAddressesControl[] controls)
        {
            this.addressControls = controls;
            // With no earlier active control, the property setter skips the save and only loads
            // the buffer into every control.
            this.ActiveControl = controls[0];
        }

        public void Bind(IAddressesControl ctrl1, 
            IAddressesControl ctrl2)
        {
            Bind(new IAddressesControl[] { ctrl1, ctrl2 });
        }

        public void DataLoad(IFullDefNotifyAddressed daddressed)
        {
            AddressUtil.CopyFromTo(daddressed, addressBuffer);
            ControlsDataLoadFromBuffer();
        }

        void ActiveControlDataSaveToBuffer()
        {
            if (activeControl!=null)
                activeControl.DataSave(addressBuffer);
        }
        void ControlsDataLoadFromBuffer()
        {
            // Bind must have run first, because this loop walks the bound array.
            foreach (IAddressesControl ctrl in addressControls)
                ctrl.DataLoad(addressBuffer);
        }

        public void DataSave(IFullDefNotifyAddressed daddressed)
        {
            // Only the active control is saved, so unsaved edits in an inactive one are not copied
            // out.
            ActiveControlDataSaveToBuffer();
            AddressUtil.CopyFromTo(addressBuffer, daddressed);
        }
    }
}
