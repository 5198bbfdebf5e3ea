using System;

namespace GALRIRIX.BLL
{
    ///<summary>
    ///<p>  Данный класс предназначен для того чтобы UI обернуть свои значения, которые 
    ///необходимо будет хранить в списках BLLList.</p>
    ///<p>Хранит ссылку на список, в котором содержится.</p>
    ///<p>Список будет уведомлен об удалении из базы данных, если какой-нибудь объект BaseWrapper
    ///будет удален.</p> 
    ///<p>Возможно переопределение данного класса, например, необходимо будет использовать 
    ///<strong>byte[] BitMaps</strong> для картинки или <strong>string Notes</strong> для 
    ///примечаний к любому объект, который Вам необходимо возвратить из базы данных.
    ///</p>
    ///</summary>
    [Serializable]
    public class BaseWrapper
    {
        /// <summary>
        /// List that holds this wrapper, set by BLLList.Add; while it is null, NotifyDelete does
        /// nothing.
        /// </summary>
        private BLLList _collection;

        ///<summary>Регистрирует список</summary>
        public void link(BLLList collection)
        {
            _collection = collection;
        }

        ///<summary>Уведомляет, что оберннутый кэшированный объект был удален и пытается удалить данный объект из списка</summary>
        ///<param name="it">
        ///Этот режим используется для удаления отдельных объектов, когда он,
        ///вместе с другими объектами, кэшируется в ITransactionRolBacking-collection, 
        ///т.е., если список не сертифицирован как отказоустойчивый.
        ///</param>
        public void NotifyDelete(ITransaction it)
        {
            // An unlinked wrapper ignores the call; a linked one needs a non-null transaction,
            // since its type is checked.
            if (_collection != null)
            {
                // A transaction that handles lists is given this list before the removal is
                // recorded in it.
                if (typeof (ITransactionForCollectionLists).IsAssignableFrom(it.GetType()))
                {
                    ITransactionForCollectionLists itf = (ITransactionForCollectionLists) it;
                    itf.RegisterList(_collection);
                }
                _collection.Remove(this);
            }
        }

        ///<summary>Уведомляет, что оберннутый кэшированный объект был удален и пытается удалить данный объект из списка</summary>
        public void NotifyDelete()
        {
            if (_collection != null)
            {
                _collection.Remove(this);
            }
        }
    }
}
