/*
 * Holds one service contract: its Guid key, the linked service box and client, optional start and
 * finish dates, and a blocked flag. Entity comparison rests only on ServiceContractId.
 */
namespace NORROTO.NHiber
{
    using NHibernate.Criterion;
    using GALRIRIX.BLL;
    using GALRIRIX.Economic.Subjects;
    using System;

    [Serializable]
    public class ServiceContract : DeleteableEditable, IServiceContractProxy,
                    IServiceContract
    {
        #region fields
        private Guid              _ServiceContractId;
        /// <summary>
        /// The box and client are interface references, null until assigned.
        /// </summary>
        private IServiceBox       _ServiceBox;
        private IEconomicMember   _Client;
        /// <summary>
        /// Both dates are nullable, so either may be absent; nothing here checks that start comes
        /// before finish.
        /// </summary>
        private DateTime?         _DateStart;
        private DateTime?         _DateFinish;
        private bool              _isBlocked;
        #endregion

        #region props
        public Guid ServiceContractId
        {
            set { _ServiceContractId = value; }
            get { return _ServiceContractId; }
        }

        public IServiceBox ServiceBox
        {
            set { _ServiceBox = value; }
            get { return _ServiceBox; }
        }
        
        public IEconomicMember Client
        {
            set { _Client = value; }
            get { return _Client; }
        }

        public DateTime? DateStart
        {
            set { _DateStart = value; }
            get { return _DateStart; }
        }
        
        public DateTime? DateFinish
        {
            set { _DateFinish = value; }
            get { return _DateFinish; }
        }

        public bool isBlocked
        {
            set { _isBlocked = value; }
            get { return _isBlocked; }
        }
        #endregion

        #region methods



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

            // Any IServiceContractProxy is accepted. Equality rests on ServiceContractId alone, so
            // two new objects both holding Guid.Empty compare as the same.
            var e = o as IServiceContractProxy;
            if (e == null) return false;

            return ServiceContractId == e.ServiceContractId;
        }
        #endregion

        #region constructors
        /// <summary>
        /// Leaves the key at Guid.Empty and every reference, date and flag unset.
        /// </summary>
        public ServiceContract() 
        {
        }
        #endregion
    }
}
