/*
 * A correspondent user record that adds group ids, certificate expiry and extra correspondent
 * data. Through IUserClientDetails the Additionally setter casts to CorrespondentAdditionally, so
 * any other implementation throws InvalidCastException.
 */
using System;
using NORROTO;

namespace NORROTO.Kernel
{
    [Serializable]
    public class UserClientDetails : UserNamedBase, IUserClientDetails
    {
		public string[] id_Groups { get; set; }
		public DateTime? ActiveCertificateTill { get; set; }
		/// <summary>
		/// Только для чтения. Для редактирования см.IAdministrationService.AddOrUpdateCorrespondant
		/// </summary>
		new public CorrespondentAdditionally Additionally { get; set; }

		ICorrespondentAdditionally IUserClientDetails.Additionally{get { return Additionally; } set { Additionally = (CorrespondentAdditionally)value; }}

		public UserClientDetails()
		{
		}
	}
}
