/*
 * Link entity tying one letter to one letter folder. Create sets both ends at once, and equality
 * is by object identity only.
 */
using System;

namespace NORROTO.NHiber
{
    /// <summary>
    /// Письмо в папке писем.
    /// </summary>
    [Serializable]
    public class LetterGroup_Letter : DeleteableEditable, ILetterGroup_Letter
    {
        private ILetterGroup _LetterGroup;
        private ILetter _Letter;

        public virtual void Create(ILetterGroup group, ILetter letter)
        {
            _LetterGroup = group;
            _Letter = letter;
        }

        public virtual ILetterGroup LetterGroup
        {
            get { return _LetterGroup; }
            set { _LetterGroup = value; }
        }
        public virtual ILetter Letter
        {
            get { return _Letter; }
            set { _Letter = value; }
        }
        public override bool Equals(object o)
        {
            // Because o is typed object, == compares references, so two links with the same folder
            // and letter are still different objects; the base hash code stays consistent with
            // that.
            return (this == o);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
