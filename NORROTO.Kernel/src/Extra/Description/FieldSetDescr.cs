using System;
using System.Collections.Generic;
using System.Linq;

namespace NORROTO.Extra.Description
{
    /// <summary>
    /// Коллекция с описанием полей записи
    /// </summary>
    [Serializable]
    public class FieldSetDescr
            : List<FieldDescr>, IFieldSet
    {
        /// <summary>
        /// GetEnumerator
        /// </summary>
        System.Collections.Generic.IEnumerator<IField> System.Collections.Generic.IEnumerable<IField>.GetEnumerator() { return this.OfType<IField>().GetEnumerator(); }
    }
}
