/*
 * Specializes the generic merger conflict for counterparties, which are legal or natural persons.
 * Each conflict holds an old, a new and a merged subject, compared field by field through the list
 * from SubjectsSpecifiers. Construction merges from the old side and sets the decision to Equal or
 * Conflicted. The static Apply family then writes the chosen decisions into a home inside one
 * transaction: it creates records for Add and hands Merge to an IResolver, whose default copies
 * merged values onto the existing object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using GALRIRIX.Merger;

using GALRIRIX.Economic.Subjects;
using GALRIRIX.Economic.Subjects.Util;
using GALRIRIX.Economic.Subjects.Mock;

using GALRIRIX.BLL;


namespace GALRIRIX.Economic.Subjects.Merger
{
	public class Conflict : GALRIRIX.Merger.Conflict
	{
		/// <summary>
		/// The merged target is a fresh LegalPerson or NaturalPerson picked from the runtime type
		/// of Old, so Old must not be null.
		/// </summary>
		public Conflict(ISubject Old, ISubject New)
			:
			this(Old, New, CreateByType(Old.GetType()))
		{
		}

		public Conflict(ISubject Old, ISubject New, ISubject Merged)
			:
			base(Old, New, Merged, SubjectsSpecifiers.GetSpecifiers(Old))
		{
			// Merged is filled from the old side before the decision is computed, and the decision
			// itself compares only Old and New, never Merged.
			MergeBasedOnOld();
			Decision = CalculateDecisionByComparing();
		}

		public new ISubject m_Old
		{
			get
			{
				return (ISubject) base.m_Old;
			}
		}

		public new ISubject m_New
		{
			get
			{
				return (ISubject) base.m_New;
			}
			set
			{
				base.m_New = value;
			}
		}

		/// <summary>
		/// Every read of this getter rewrites the merged subject's note, replacing "Импортировано"
		/// with "Обновлено", so Apply and any display code that read it see the changed note; the
		/// setter leaves the note alone.
		/// </summary>
		public new ISubject m_Merged
		{
			get
			{
				((INoteable)(ISubject)base.m_Merged).Note = ((INoteable)(ISubject)base.m_Merged).Note.Replace("Импортировано", "Обновлено");
				return (ISubject) base.m_Merged;
			}
			set
			{
				base.m_Merged = value;
			}
		}

		/// <summary>
		/// The list item is cast to ISubject, so an item of another type throws
		/// InvalidCastException.
		/// </summary>
		public override string NameForList(object o)
		{
			ISubject em = (ISubject)(object)o;
			return SubjectUtil.NameForList(em);
		}

		public ConflictDecision CalculateDecisionByComparing()
		{
			if (AreEqual(m_Old, m_New))
				return ConflictDecision.Equal;
			else
				return ConflictDecision.Conflicted;
		}

		/// <summary>
		/// Values are compared as strings using em1's specifier list in order, returning false at
		/// the first differing field; for example, two natural persons differing only in Email are
		/// unequal.
		/// </summary>
		public static bool AreEqual(ISubject em1, ISubject em2)
		{
			foreach (IFieldSpecifier specifier in SubjectsSpecifiers.GetSpecifiers(em1))
			{
				string v1 = specifier.GetValue(em1);
				string v2 = specifier.GetValue(em2);
				if (v1 != v2)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Any type not assignable to ILegalPerson, including unrelated ones, yields a
		/// NaturalPerson.
		/// </summary>
		public static ISubject CreateByType(Type type)
		{
			if (typeof(ILegalPerson).IsAssignableFrom(type))
				return new LegalPerson();
			else
				return new NaturalPerson();
		}

		/// <summary>
		/// Разрешение конфликта путем слияния, с сохранением идентификаторов
		/// контрагента в таблице в БД, как положено
		/// </summary>
		public static ISubject ResolveMerge(ITransaction t, ISubject old, ISubject merged)
		{
			// StartEdit enrolls old in the caller's transaction before the copy, and the same old
			// instance is returned, so Apply records the existing object in its added list.
			old.StartEdit(t);
			SubjectUtil.CopyFromTo(merged, old);

			return old;
		}

		public static void MergeBasedOnNew(IEnumerable<Conflict> conflicts)
		{
			foreach (Conflict conf in conflicts)
				conf.MergeBasedOnNew();
		}


		public static void MergeBasedOnNewAndApply(IHome home, IEnumerable<Conflict> conflicts)
		{
			MergeBasedOnNewAndApply(home, conflicts, null, null);
		}

		public static void MergeBasedOnNewAndApply(IHome home, IEnumerable<Conflict> conflicts, IResolver cresolver)
		{
			MergeBasedOnNewAndApply(home, conflicts, cresolver, null);
		}

		/// <summary>
		/// All conflicts are merged from the new side before any is applied; the resolver and list
		/// pass straight to Apply, where null means the default resolver and no collection.
		/// </summary>
		public static void MergeBasedOnNewAndApply(IHome home, IEnumerable<Conflict> conflicts, IResolver cresolver, IList added)
		{
			MergeBasedOnNew(conflicts);
			Apply(home, conflicts, cresolver, added);
		}

		public static void Apply(IHome home, IEnumerable conflicts)
		{
			Apply(home, conflicts, null, null);
		}

		public static void Apply(IHome home, IEnumerable conflicts, IResolver cresolver)
		{
			Apply(home, conflicts, cresolver, null);
		}
		
		/// <summary>
		/// All imports and merges share one transaction, committed once after the loop; decisions
		/// other than Add and Merge change nothing.
		/// </summary>
		public static void Apply(IHome home, IEnumerable conflicts, IResolver cresolver, IList added)
		{
			ITransaction t = home.StartTransaction();

			// Elements of the untyped sequence are cast to Conflict, so any other element throws
			// InvalidCastException before the commit is reached.
			foreach (Conflict conf in conflicts)
			{
				ISubject reciever = null;

				switch (conf.Decision)
				{
					case ConflictDecision.Add:
						// The kind of record to create comes from the old subject's Type, while
						// the values come from the merged one, whose getter also rewrites its
						// note.
						if (typeof(ILegalPerson).IsAssignableFrom(conf.m_Old.Type))
						{
							reciever = home.AddLegalPerson(t);
							reciever.StartEdit(t);
							LegalPersonUtil.CopyFromTo((ILegalPerson)conf.m_Merged, (ILegalPerson)reciever);
						}
						else
						{
							reciever = home.AddNaturalPerson(t);
							reciever.StartEdit(t);
							NaturalPersonUtil.CopyFromTo((INaturalPerson)conf.m_Merged, (INaturalPerson)reciever);
						}
						break;
					case ConflictDecision.Merge:
						// A null resolver is replaced by the shared DefaultResover on the first
						// Merge, and the replacement stays for the rest of the loop.
						if (cresolver == null)
							cresolver = DefaultResover.Instance;
						reciever = cresolver.ResolveMerge(t, conf.m_Old, conf.m_Merged);
						break;
				}

				// Only created or merged subjects are collected, and only when the caller supplied
				// a list.
				if ((reciever != null) && (added != null))
					added.Add(reciever);
			}

			t.Commit();
		}

		public interface IResolver
		{
			ISubject ResolveMerge(ITransaction t, ISubject old, ISubject merged);
		}

		public class DefaultResover : IResolver
		{
			/// <summary>
			/// Created on the first read of Instance and reused afterwards.
			/// </summary>
			private static IResolver m_Instance = null;

			public ISubject ResolveMerge(ITransaction t, ISubject old, ISubject merged)
			{
				return Conflict.ResolveMerge(t, old, merged);
			}

			public static IResolver Instance
			{
				get
				{
					if (m_Instance == null)
						m_Instance = new DefaultResover();
					return m_Instance;
				}
			}
		}
	}
}
