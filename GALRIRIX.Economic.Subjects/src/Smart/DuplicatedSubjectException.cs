/*
 * An exception that carries the staged subject and the existing one it duplicates.
 */
using System;

namespace GALRIRIX.Economic.Subjects.Smart
{
    public class DuplicatedSubjectException : Exception
    {
        public ISubject m_NewSubject;
        public ISubject m_OldSubject;
    }
}
