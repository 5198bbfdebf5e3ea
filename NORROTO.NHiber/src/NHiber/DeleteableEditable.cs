using System;
using GALRIRIX.BLL;

namespace NORROTO.NHiber
{
    /// <summary>
    /// Базовый класс для всех обрабатываемых объектов
    /// </summary>
    [Serializable]
    public class DeleteableEditable : IDeleteable, IEditable
    {
        /// <summary>
        /// Виртуальный метод удаления объекта
        /// </summary>
        /// <param name="t"></param>
        public virtual void Delete(ITransaction t)
        {
            // Only the concrete Transaction carries the home that performs the delete; any other
            // ITransaction, or null, makes this call do nothing.
            Transaction trans = t as Transaction;
            if (trans != null)
            {
                trans._home.Delete(this, t);
            }
        }
        /// <summary>
        /// Виртуальный метод редактирования объекта
        /// </summary>
        /// <param name="t"></param>
        public virtual void StartEdit(ITransaction t)
        {
            // Same rule as Delete: editing starts only when t is a Transaction, otherwise the call
            // is silently ignored.
            Transaction trans = t as Transaction;
            if (trans != null)
            {
                trans._home.Edit(this, t);
            }
        }
    }

}
