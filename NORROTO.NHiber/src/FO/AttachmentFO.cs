/*
 * Registers the searchable fields for Attachment: a lazily created spec set F and one string spec
 * on AttachmentsInfo, whose caption covers the attachment's name, file and comment.
 */
using NHibernate.Criterion;
using NHibernate;
using System;
using System.Windows.Forms;
using String = System.String;
using GALRIRIX.Commons;

using ST = System;
using System.Xml.Serialization;


using NORROTO.NHiber;
using GALRIRIX.Filters;
using GALRIRIX.Filters.Interface;
using GALRIRIX.Filters.InterfaceNhibernate;
using GALRIRIX.Filters.Common;


namespace NORROTO.FO
{
    public class AttachmentFO : BaseFO
    {
        #region def filtres
        private static FilterItemsNhSpecs _F;
        public static FilterItemsNhSpecs F
        {
            get
            {
                if (_F == null)
                {
                    _F = new FilterItemsNhSpecs(typeof(NORROTO.NHiber.Attachment).Name);
                }
                return _F;
            }
        }
        /// <summary>
        /// Its static initializer reads F, which builds the spec set on first access, so the set is
        /// never null here.
        /// </summary>
        public static SFNhISpec ff_info = new SFNhISpec(F, "AttachmentsInfo", "Информация о вложении (имя, файл, комментарий)", System.Data.SqlDbType.NVarChar, ":");
        #endregion

    }
}
