using System;
using NORROTO.Extra;
using System.Collections.Generic;
using System.Linq;

namespace NORROTO.Extra
{

    /// <summary>
    /// Набор элементов идентификации. Предназначен для указания в запросах на отбор 
    /// требуемых для получения элементов
    /// </summary>
    /// <description>
    /// Класс определяет общие методы для листов идентификаторов 
    /// Предназначен для получения описаний, состояний и полей из сервера
    /// </description>
    [Serializable]
    public class Identities : List<Identity>, IIdentities
    {

        IEnumerator<IIdentity> IEnumerable<IIdentity>.GetEnumerator()
        {
            // Lets the list be enumerated as IIdentity. Every element is an Identity, so OfType
            // only filters out null entries.
            return this.OfType<IIdentity>().GetEnumerator();
        }

    }

}
