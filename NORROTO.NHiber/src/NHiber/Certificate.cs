/*
 * Holds a stored certificate: its body and thumbprint as text, the client and user it belongs to,
 * and two flags, isActive and isForDiadoc. Every property is a plain get/set over its field with
 * no checks or defaults beyond the type's own, so a new instance has an empty Guid, null
 * references and both flags false.
 */
using System;

namespace NORROTO.NHiber
{
	[Serializable]
	public class Certificate : DeleteableEditable, ICertificateProxy, ICertificate
	{
		#region Fields
		private Guid _CertificateId;
		private IEconomicMember _Client;
		private IUser _User;
		private string _Body;
		private string _Thumbprint;
		private bool _isActive;
        private bool _isForDiadoc;

        #endregion

        #region Properties
        public Guid CertificateId
        {
            get { return this._CertificateId; }
            set { this._CertificateId = value; }
        }
        public IEconomicMember Client
        {
            get { return this._Client; }
            set { this._Client = value; }
        }
        public IUser User
        {
            get { return this._User; }
            set { this._User = value; }
        }
        public string Body
        {
            get { return this._Body; }
            set { this._Body = value; }
        }
        public string Thumbprint
        {
            get { return this._Thumbprint; }
            set { this._Thumbprint = value; }
        }
        public bool isActive
        {
            get { return this._isActive; }
            set { this._isActive = value; }
        }

        public bool isForDiadoc
	    {
            get { return _isForDiadoc; }
            set { _isForDiadoc = value; }
	    }
        #endregion
    }
}
