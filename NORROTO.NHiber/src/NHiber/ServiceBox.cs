/*
 * Holds one service box record: its Guid key, owning client member, names, reaction code, blocked
 * flag, form and report flags, and extraction settings. Entity comparison rests only on
 * ServiceBoxId.
 */
namespace NORROTO.NHiber
{
    using NHibernate.Criterion;
    using GALRIRIX.BLL;
    using GALRIRIX.Economic.Subjects;
    using System;

    [Serializable]
    public class ServiceBox : DeleteableEditable, IServiceBoxProxy, IServiceBox
    {
        #region fields
        private Guid _ServiceBoxId;
        /// <summary>
        /// The client is an interface reference, null until assigned.
        /// </summary>
        private IEconomicMember _Client;
        private string _id_ServiceBox;
        private string _Name;
        private string _Description;
        private string _id_Reaction;
        private bool _isBlocked;
        private string _FormName;
        private bool _IsExistReport;
        private bool _AutoExtract;
        /// <summary>
        /// A plain path string; nothing here ties it to AutoExtract.
        /// </summary>
        private string _PathForExtract;
        #endregion

        #region props
        public Guid ServiceBoxId
        {
            set { _ServiceBoxId = value; }
            get { return _ServiceBoxId; }
        }

        public IEconomicMember Client
        {
            set { _Client = value; }
            get { return _Client; }
        }

        public string id_ServiceBox
        {
            get { return _id_ServiceBox; }
            set { _id_ServiceBox = value; }
        }

        public string Name
        {
            set { _Name = value; }
            get { return _Name; }
        }

        public string Description
        {
            set { _Description = value; }
            get { return _Description; }
        }

        public string id_Reaction
        {
            get { return _id_Reaction; }
            set { _id_Reaction = value; }
        }

        public bool isBlocked
        {
            set { _isBlocked = value; }
            get { return _isBlocked; }
        }

        public string FormName
        {
            set { _FormName = value; }
            get { return _FormName; }
        }

        public bool IsExistReport
        {
            set { _IsExistReport = value; }
            get { return _IsExistReport; }
        }

        public bool AutoExtract
        {
            set { _AutoExtract = value; }
            get { return _AutoExtract; }
        }

        public string PathForExtract
        {
            set { _PathForExtract = value; }
            get { return _PathForExtract; }
        }
        #endregion

        #region methods

        public override string ToString()
        {
            // Returns Name, which is null until set.
            return Name;
        }


        /// <summary>
        ///     Определяет, является ли текущий объект таким же, как указанный (переопределенный).
        /// </summary>
        /// <returns>
        ///     true, если параметр obj имеет тот же тип и значение, что и текущий объект; в противном случае — false.
        /// </returns>
        /// <param name="o">Объект, который нужно сравнить с текущим объектом.</param>
        public bool IsTheSameAs(IEntityComparable o)
        {
            if (ReferenceEquals(o, this)) return true;
            if (o == null) return false;
            if (this == null) return false;

            // Any IServiceBoxProxy is accepted, not just ServiceBox. Equality then rests on
            // ServiceBoxId alone, so two unsaved objects both holding Guid.Empty compare as the
            // same, whatever their other fields.
            var e = o as IServiceBoxProxy;
            if (e == null) return false;

            return ServiceBoxId == e.ServiceBoxId;
        }
        #endregion

        #region constructors
        /// <summary>
        /// Leaves every field at its default: Guid.Empty, null strings and references, false flags.
        /// </summary>
        public ServiceBox()
        {
        }
        #endregion
    }
}
