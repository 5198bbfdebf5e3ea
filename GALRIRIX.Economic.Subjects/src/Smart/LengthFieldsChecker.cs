/*
 * Adapts a field-length checker to the Smart IChecker interface. It turns the list of field names
 * the inner checker reports for a subject into one human-readable warning, singular or plural.
 */
using System;
using System.Collections;
using System.Text;

namespace GALRIRIX.Economic.Subjects.Smart
{
    public class LengthFieldsChecker : IChecker
    {
        public GALRIRIX.Economic.Subjects.LengthFieldsChecker m_Checker;

        public LengthFieldsChecker(GALRIRIX.Economic.Subjects.LengthFieldsChecker checker)
        {
            m_Checker = checker;
        }

        #region IChecker Members

        public void Check(ISubject em, ref ArrayList warnings)
        {
            // A fresh list per subject, so each subject gets its own message.
            ArrayList warn = null;
            m_Checker.Check(em, ref warn);

            if (warn != null)
            {
                // The shared warnings list is created only when there is something to add.
                if (warnings == null)
                {
                    warnings = new ArrayList();
                }

                StringBuilder bld = new StringBuilder();

                // One field gives the singular sentence naming it in quotes.
                if (warn.Count == 1)
                {
                    warnings.Add(String.Format("поле \"{0}\" обрезано, так как превышает максимально допустимую длину", warn[0]));
                }
                else
                {
                    // Several fields are joined as quoted names separated by ", ". For example,
                    // two names A and B give "A", "B" before the plural ending.
                    bld.Append("поля ");

                    bool first = true;

                    foreach (string s in warn)
                    {
                        if (!first)
                        {
                            bld.Append(", ");
                        }
                        first = false;

                        bld.Append("\"");
                        bld.Append(s);
                        bld.Append("\"");
                    }

                    bld.Append(" обрезаны, так как превышают максимально допустимую длину");

                    warnings.Add(bld.ToString());
                }
            }
        }
        #endregion
    }
}
