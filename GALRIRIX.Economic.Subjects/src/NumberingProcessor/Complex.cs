/*
 * A composite template processor that fans a generation time out to its child processors and runs
 * them in sequence on the same string. Subclasses fill m_Processors.
 */
using System;
using System.Collections.Generic;

namespace GALRIRIX.Economic.Subjects.NumberingProcessor
{
    public class Complex : ITemplated
    {
        #region members and properties

        protected IEnumerable<ITemplated> m_Processors;

        public virtual DateTime GenerationTime
        {
            set
            {
                // m_Processors must be assigned before this setter runs, or the loop throws on
                // null.
                foreach (ITemplated proc in m_Processors)
                {
                    proc.GenerationTime = value;
                }
            }
        }
        #endregion

        #region public functions

        public virtual bool Process(ref string templated_number)
        {
            bool result = false;

            // Order matters: each processor sees the string already rewritten by the ones before
            // it.
            foreach (ITemplated proc in m_Processors)
            {
                proc.Process(ref templated_number);
            }

            return result;
        }
        #endregion
    }
}
